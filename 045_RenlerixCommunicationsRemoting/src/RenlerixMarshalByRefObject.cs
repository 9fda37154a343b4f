using System;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// A remoted object whose lease never runs out, so clients keep a live proxy however long they
	/// sit idle.
	/// </summary>
	public class RenlerixMarshalByRefObject : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
