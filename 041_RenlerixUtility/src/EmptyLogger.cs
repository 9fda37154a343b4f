/*
 * Each logging call discards its input and reports success by returning true. Only Case keeps
 * state, so callers reading it back still see what they set.
 */
using System;

namespace Renlerix.Utility
{
	/// <summary>
	/// A logger that drops every message.
	/// </summary>
	[Serializable]
	public class EmptyLogger : ILogger
	{
		public string Case
		{
			get
			{
				return mCase;
			}
			set
			{
				mCase = value;
			}
		}

		public bool LogInfo(string message)
		{
			return true;
		}

		public bool LogWarning(string message)
		{
			return true;
		}

		public bool LogError(string message)
		{
			return true;
		}

		public bool LogAlarm(string message)
		{
			return true;
		}

		public bool LogException(Exception e)
		{
			return true;
		}

		private string mCase;
	}
}
