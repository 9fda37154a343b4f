/*
 * Reads a data drive and a remote-only flag from the local machine registry, caches each raw
 * value, and builds the configuration, backup, audio, diagnostic and selection-list paths from
 * that drive. Static fields initialize in textual order, so SystemDrive is set before ConfigPath
 * reads DataDrive, which may fall back to it. The derived paths are fixed once, when the type
 * initializes.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Renlerix.Utility.Logging;

namespace Renlerix.Solsavel.Shared.AppUtility
{
	public class DriveManager
	{
		/// <summary>
		/// Root of the current working directory, e.g. "C:\" for "C:\app\bin"; it is the fallback
		/// data drive.
		/// </summary>
		public static readonly string SystemDrive = Path.GetPathRoot( Directory.GetCurrentDirectory() );

		/// <summary>
		/// With a DataDrive of "D:\" this gives "D:\renlerix", so ConfigFilePath is
		/// "D:\renlerix\config.xml".
		/// </summary>
		public static readonly string ConfigPath = Path.Combine(DataDrive, "renlerix");
		public static readonly string Backup_ConfigPath = Path.Combine(ConfigPath, "BackUpConfig");
		public static readonly string Backup_ConfigFilePath = Path.Combine(Backup_ConfigPath, "config.xml");
		public static readonly string ConfigFilePath = Path.Combine(ConfigPath, "config.xml");
		public static readonly string AudioDirectory = Path.Combine(ConfigPath, "AudioFiles");
		public static readonly string DiagnosticDirectory = Path.Combine(ConfigPath, "Diagnostics");
		public static readonly string SelectionListDirectory = Path.Combine(ConfigPath, "SelectionLists");

		protected const string SolsavelRegistryKey			= @"Software\Renlerix\Solsavel";
		protected const string DataDriveRegistryValue	= @"DataDrive";
		protected const string RemoteOnlyRegistryValue	= @"RemoteOnly";

		// Internal Variables
		protected static string mDataDrive;
		protected static string mRemoteOnly;

		public static string DataDrive
		{
			get { return GetDataDrive(); }
		}

		public static bool RemoteOnly
		{
			get { return GetRemoteOnly(); }
		}

        public DriveManager()
        {
        }
		
		#region Operation

		/// <summary>
		/// If the key is missing (OpenSubKey then gives null) or the value is absent, the exception
		/// is logged and SystemDrive is returned uncached, so the next call tries the registry
		/// again.
		/// </summary>
		protected static string GetDataDrive()
		{
			try
			{
                if (mDataDrive != null)
                {
                    return mDataDrive;
                }
                RegistryKey key = Registry.LocalMachine.OpenSubKey(SolsavelRegistryKey);
                mDataDrive = key.GetValue(DataDriveRegistryValue).ToString();

                return mDataDrive;
			}
			catch ( Exception e )
			{
				Logger.LogAlarm( "AppMO", "GetDataDrive", string.Format("Could not get Data Drive: {0}", e.ToString()));
				return SystemDrive;
			}
		}

		/// <summary>
		/// The raw string is cached before it is parsed, so a non-integer value fails again on each
		/// call, is logged, and yields true.
		/// </summary>
		protected static bool GetRemoteOnly()
		{
			try 
			{ 
                if (mRemoteOnly != null) 
                { 
                    return ConvertRemoteOnlyStringValue(mRemoteOnly); 
                }
                RegistryKey key = Registry.LocalMachine.OpenSubKey(SolsavelRegistryKey);
                mRemoteOnly = key.GetValue(RemoteOnlyRegistryValue).ToString();

				return ConvertRemoteOnlyStringValue(mRemoteOnly);
			}
			catch ( Exception e )
			{
				Logger.LogAlarm( "AppMO", "GetRemoteOnly", string.Format("Could not get Remote value: {0}", e.ToString()));
				return true;
			}
		}

		/// <summary>
		/// Any integer other than zero means true: "0" gives false, "2" gives true. A non-integer
		/// string makes int.Parse throw to the caller.
		/// </summary>
		protected static bool ConvertRemoteOnlyStringValue(String stringValue)
		{
			int intValue = 0;
			bool retVal = false;

			intValue = int.Parse(stringValue);
			if (intValue == 0)
			{
				retVal = false;
			}
			else
			{
				retVal = true;
			}

			return retVal;
		}

		#endregion End Operation
	}
}
