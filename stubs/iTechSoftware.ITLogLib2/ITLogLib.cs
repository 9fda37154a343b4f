// Stand-in for the licensed iTechSoftware.ITLogLib2 logging library, which can't be had here.
// It holds only the members the loggers call. The library needs a licence key, and this stand-in
// accepts none: Initialize always refuses, so nothing is logged and the callers' own failure
// paths run.
using System;

namespace iTechSoftware.ITLogLib2
{
	/// <summary>
	/// The kinds of log item; the loggers cast their levels to these values.
	/// </summary>
	public enum LogItemType
	{
		Info = 1,
		Warning = 3,
		Error = 7,
		Alarm = 15
	}

	/// <summary>
	/// An open log channel and the file it writes to.
	/// </summary>
	public class ITOutputLogChannel
	{
		public string CurrentLogFile
		{
			get
			{
				return null;
			}
		}
	}

	public static class ITLogLib
	{
		private const string NoLicence = "No valid licence key: the logging library is not initialized";

		public static bool IsInitialized
		{
			get
			{
				return false;
			}
		}

		public static string LastErrorDescription
		{
			get
			{
				return mLastError;
			}
		}

		/// <summary>
		/// Refuses every licence key.
		/// </summary>
		public static bool Initialize(string applicationName, string configFile, string licenceKey)
		{
			mLastError = NoLicence;
			return false;
		}

		public static void Deinitialize()
		{
		}

		public static bool QuickLog(string module, string logCase, string message, LogItemType itemType)
		{
			mLastError = NoLicence;
			return false;
		}

		public static ITOutputLogChannel OpenLogChannel(string channelName)
		{
			mLastError = NoLicence;
			return null;
		}

		public static void RunApplication(string fileName)
		{
			mLastError = NoLicence;
		}

		private static string mLastError = string.Empty;
	}
}
