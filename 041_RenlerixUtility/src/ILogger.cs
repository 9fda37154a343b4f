using System;

namespace Renlerix.Utility
{
	/// <summary>
	/// A logger that writes to a fixed module and case.
	/// </summary>
	public interface ILogger
	{
		string Case
		{
			get;
			set;
		}

		bool LogInfo(string message);

		bool LogWarning(string message);

		bool LogError(string message);

		bool LogAlarm(string message);

		bool LogException(Exception e);
	}
}
