using System;

namespace Renlerix.Utility.Util
{
	/// <summary>
	/// How often the server sweeps finished business objects (transfers); set at the transfer
	/// service's start.
	/// </summary>
	public class BusinessObjectScavenger
	{
		private static TimeSpan mTimerFrequency = TimeSpan.FromMinutes(1);

		public static TimeSpan TimerFrequency
		{
			get { return mTimerFrequency; }
			set { mTimerFrequency = value; }
		}
	}
}
