/*
 * Wraps the static ITLogLib API behind the ILogger interface. Instance logging methods pass their
 * message, together with the instance's module and case, to a static Log. That static Log
 * initializes the library on first use from shared static settings and prefixes each message with
 * the process and thread ids. The static constructor fills those settings from the application
 * config and the process name, and registers a LoggerFactory. Setting ApplicationName or
 * ConfigFile deinitializes the library, so the next log call re-initializes it with the new
 * values. Other static helpers open the log file, a config file or the server config file through
 * ITLogLib.RunApplication.
 */
using System;
using System.Runtime;
using System.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;
using iTechSoftware.ITLogLib2;
using Renlerix.Utility.Logging;

namespace Renlerix.Logging.ITechLogger
{
	/// <summary>
	/// Base class for Logging. Implements a static logger, which always logs
	/// to a default module and case. 
	/// </summary>
    [Serializable]
	public class Logger : ILogger
	{
        private const string DefaultLicenseKey = "XXXXXX-XXXXXX-XXXXXX-XXXXXX-XXXXXX";
        // can override default license-key in .config file of the application
        // (config file keyname = "ITechLicenseKey")
        private const string ConfigFileLicenseKey = "ITechLicenseKey";

		#region Constructors and Destructors

		static Logger()
		{
			mChannelName = "StdLog";
			mAppName = "ClypsHD";
			mLicenseKey = ConfigurationSettings.AppSettings[ConfigFileLicenseKey];
            // The process name replaces the name assigned just above, so the library is
            // initialized under the running executable's name unless ApplicationName is set later.
            mAppName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
			// A configured key is kept only if its length matches the default key's length; its
			// content is not otherwise checked, and a missing setting also falls back to the
			// default.
			if (mLicenseKey == null || mLicenseKey.Length != DefaultLicenseKey.Length)
			{
				mLicenseKey = DefaultLicenseKey;
			}
			
			// Registering here means the factory is added once, the first time any Logger member
			// is touched.
			Renlerix.ManagedObjectRepository.Instance.AddManagedObject("EmptyLoggerFactory", new Renlerix.Logging.ITechLogger.LoggerFactory());	
		}

		#endregion

		#region Public Properties

		public static string ApplicationName
		{
			get
			{
				return mAppName;
			}
			set
			{
				// Deinitializing before the change makes InitializeLog see an uninitialized
				// library on the next log call and initialize again with the new name.
				ITLogLib.Deinitialize();
				mAppName = value;
			}
		}

		public static string ConfigFile
		{
			get
			{
				return mLogFileName;
			}
			set
			{
				// Re-set the ID so we re-init with new values
				ITLogLib.Deinitialize();
				mLogFileName = value;
			}
		}

		public static void GetConfigFile(IWin32Window parent)
		{

			
			try
			{
                // See if it's set in the configuration file.
                string theFile = ConfigurationSettings.AppSettings["LoggingConfigFile"];
                // With no config entry and no parent window, the file stays null and ConfigFile is
                // still assigned null below.
                if (theFile == null && parent != null)
                {

                    OpenFileDialog theOFD = new OpenFileDialog();
                    theOFD.CheckFileExists = true;
                    theOFD.Title = "Select logging config file";
                    // Cancelling leaves ConfigFile unchanged and skips the confirmation log entry.
                    if (theOFD.ShowDialog(parent) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                    theFile = theOFD.FileName;
                }

                ConfigFile = theFile;

				
				// The machine name is passed as the module and the process name as the case; any
				// failure here or in the dialog is swallowed by the catch below.
				LogInfo(System.Environment.MachineName, System.Diagnostics.Process.GetCurrentProcess().ProcessName, "Logging configured");
			}
			catch (Exception)
			{
				// Do nothing if lookup fails.
			}
		}

		public static string ServerConfigFile
		{
			get
			{
				return mServerConfigFile;
			}
			set
			{
				mServerConfigFile = value;
			}
		}

		public string Module
		{
			get
			{
				return mModule;
			}
			set
			{
                // The process name is prefixed, so a process "App" given "Net" stores "App: Net";
                // the field defaults are not prefixed when the parameterless constructor is used.
                mModule = System.Diagnostics.Process.GetCurrentProcess().ProcessName + ": " + value;
			}
		}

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

		#endregion
	
		#region Instance Members
        private string mModule = "ClypsHD";
		private string mCase = "ClypsHD";
	
		#endregion

        #region ILogger Members

        public bool LogInfo(string message)
        {
            return Log(message, LoggingLevel.Info);
        }

        public bool LogWarning(string message)
        {
            return Log(message, LoggingLevel.Warning);
        }

        public bool LogError(string message)
        {
            return Log(message, LoggingLevel.Error);
        }

        public bool LogAlarm(string message)
        {
            return Log(message, LoggingLevel.Alarm);
        }

        public bool LogException(Exception e)
        {
            // A thread abort is logged as a warning rather than an error; the static LogException
            // has no such check and always logs at Error.
            if (e is System.Threading.ThreadAbortException)
                return Log(e.ToString(), LoggingLevel.Warning);

            return Log(e.ToString(), LoggingLevel.Error);
        }

        public Logger()
        {
        }

        public Logger(string module, string logCase)
        {
            Module = module;
            Case = logCase;
        }

        #endregion

        #region Static class functions

        public static void EditConfigFile(string theConfigFile)
        {
            ITLogLib.RunApplication(theConfigFile);
        }

        public static void EditServerConfigFile()
        {
            // The server config path is read from the registry only once and then cached; if the
            // key or value is absent, the exception is caught and nothing is opened.
            if (mServerConfigFile == null)
            {
                try
                {
                    GetServerConfigName();
                }
                catch (Exception)
                {
                    // If no server is running, nothing happens
                    return;
                }
            }

            ITLogLib.RunApplication(mServerConfigFile);
        }
        
        public static void ShowLogFile()
        {
            // ShowLogFile lets the initialization exception propagate, unlike Log, which turns it
            // into a false result.
            InitializeLog(); // throws exception if initialization fails
            ITOutputLogChannel theLog = ITLogLib.OpenLogChannel(mChannelName);
            if (theLog == null)
            {
                throw new Exception("Cannot open logBook");
            }

            if (theLog.CurrentLogFile == null)
            {
                throw new Exception("Log file empty");
            }

            ITLogLib.RunApplication(theLog.CurrentLogFile);
        }

		public static bool LogInfo(string theModule, string theCase, string message)
		{
			return Log(theModule, theCase, message, LoggingLevel.Info);
		}

        public static bool LogWarning(string theModule, string theCase, string message)
        {
            return Log(theModule, theCase, message, LoggingLevel.Warning);
        }

        public static bool LogError(string theModule, string theCase, string message)
        {
            return Log(theModule, theCase, message, LoggingLevel.Error);
        }

        public static bool LogAlarm(string theModule, string theCase, string message)
        {
            return Log(theModule, theCase, message, LoggingLevel.Alarm);
        }

        public static bool LogException(string theModule, string theCase, Exception e)
        {
            return Log(theModule, theCase, e.ToString(), LoggingLevel.Error);
        }

		public bool Log(string message, LoggingLevel logLevel)
		{
			return Log(mModule, mCase, message, logLevel);
		}

		public static bool Log(string theModule, string theCase, string message,
            LoggingLevel logLevel)
        {
            try
            {
                InitializeLog(); // throws exception if initialization fails

                // The LoggingLevel value is cast straight to LogItemType, so the library receives
                // 1, 3, 7 or 15 for Info, Warning, Error and Alarm.
                if (!ITLogLib.QuickLog(theModule, theCase, PrepareDefaultString() + message, (LogItemType)logLevel))
                {
                    throw new LoggingException(LoggingExceptionType.General, ITLogLib.LastErrorDescription);
                }

                return true;
            }
            catch (LoggingException)
            {
                // False is returned only for a LoggingException, which comes from a failed
                // initialization or a failed QuickLog call.
                return false;
            }
            catch (Exception)
            {
                // Any other exception still reports success to the caller.
                return true;
            }
        }

        private static void GetServerConfigName()
		{
			string keyName = "SOFTWARE\\iTech Software\\iTech Logging 2\\ITLogServer\\Settings";
			RegistryKey theServerKey = Registry.LocalMachine.OpenSubKey(keyName);
			string theFile = theServerKey.GetValue("CurrentConfigFile").ToString();
					
			mServerConfigFile = theFile;
		}

		private static string PrepareDefaultString()
		{
			// For process id 4120 on thread 7 the prefix is "4120: 7: ", placed before every
			// logged message.
			string returnString = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
			returnString += ": ";
			returnString += System.AppDomain.GetCurrentThreadId();
			returnString += ": ";
			return returnString;
		}

		private static void InitializeLog()
		{
			if (ITLogLib.IsInitialized)
			{
				return; // nothing to do, already inited
			}
			// Initialization uses the current static name, config file and license key, so changes
			// made through the setters take effect here.
			if (!ITLogLib.Initialize(mAppName, mLogFileName, mLicenseKey))
			{
				throw new LoggingException(LoggingExceptionType.Initialization, ITLogLib.LastErrorDescription);
			}
		}

		public static void DeinitializeLog()
		{
			ITLogLib.Deinitialize();
		}

		/// <summary>
		/// These fields are static and shared by every Logger instance; the channel name is used
		/// only by ShowLogFile.
		/// </summary>
		private static string mChannelName;
		private static string mAppName;
		private static string mLogFileName;
		private static string mServerConfigFile;
		private static string mLicenseKey;

		#endregion
	}
}
