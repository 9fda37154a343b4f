using System;
using Microsoft.Win32;
using iTechSoftware.ITLogLib2;
using System.Diagnostics;
using System.Windows.Forms;
using Renlerix;

namespace Renlerix.Utility.Logging
{
	/// <summary>
	/// The log level
	/// </summary>
	public enum LoggingLevel
	{
		/// <summary>
		/// Values are passed straight through as LogItemType by casting in Log, so each number must
		/// match the library's item type. Changing a value changes what gets written.
		/// </summary>
		Info = 1, Warning = 3, Error = 7, Alarm = 15
	};

	/// <summary>
	/// Exception types
	/// </summary>
	public enum LoggingExceptionType
	{
		InitializeFail, /// The log was not initialized
		MessageFailed, /// The Logger failed to log a message

		/// <summary>
		///	An Unknown Error has occured
		/// </summary>
		UnknownError,

		Initialization = InitializeFail,
		General = MessageFailed
	}

	/// <summary>
	/// Logging the programs misbehavior
	/// </summary>

	[Serializable]
	public class Logger: ILogger
	{
		/// <summary>
		/// The name of the logging channel in which we log
		/// </summary>
		static string mChannelName = "StdLog";

		/// <summary>
		/// Name of our application (shown in the log)
		/// </summary>
		static string mAppName = "XClyps";

		/// <summary>
		/// The config file for logging
		/// </summary>
		static string mLogFileName;

		/// <summary>
		/// Configuration file for the Logging server 
		/// </summary>
		static string mServerConfigFile;

		public static string ApplicationName
		{
			get
			{
				return mAppName;
			}
			set
			{
				// Setting the name deinitializes the library so the next log call re-initializes
				// it with the new name. Messages logged before that still used the old name.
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
				// Same as ApplicationName: the library is deinitialized so the next InitializeLog
				// picks up the new config file. A null value is passed on to Initialize as it is.
				ITLogLib.Deinitialize();
				mLogFileName = value;
			}
		}

		/// <summary>
		/// Configuration file for the Logging server 
		/// </summary>
		public static string ServerConfigFile
		{
			get
			{
				return mServerConfigFile;
			}
			set
			{
				// Unlike the other two setters, this one does not deinitialize. The value is only
				// read when the server editor is opened.
				mServerConfigFile = value;
			}
		}

		/// <summary>
		/// We want to create a logging object that caches the module and case so it does not have to lookup and in the config file a nd it is cleaner
		/// </summary>
		private string mModule = "XClyps";
		private string mCase = "XClyps";

		public string Module
		{
			get { return mModule; }
			set { mModule = value; }
		}

		public string Case
		{
			get { return mCase; }
			set { mCase = value; }
		}

		#region Constructors

		/// <summary>
		/// Default constructor so we can just traditionally use the other methods instead of using the Logfactory
		/// </summary>
		public Logger()
		{

		}

		/// <summary>
		/// General Constructor that takes values to cache for logging
		/// </summary>
		/// <param name="module">The module for all messages</param>
		/// <param name="logCase">The Case for all messages</param>
		public Logger( string module, string logCase )
		{
			this.mModule = module;
			this.mCase = logCase;
		}

		/// <summary>
		/// static constructor for the class
		///	initializes some known managed moids to instantiate this class Bug# 5187
		/// </summary>
		static Logger()
		{
			// This runs once, before the first use of Logger. It registers a factory so other
			// modules can obtain loggers through the repository without referencing this class.
			ManagedObjectRepository.Instance.AddManagedObject("EmptyLoggerFactory", new LoggerFactory());
		}

		#endregion	

		/// <summary>
		/// This starts the log Editor with a "Config File". If nothing is
		/// given as parder, the default Log file is opened (normaly logfile.xml)
		/// 
        /// You will not be able to Edit Configurations with any logbooks in memory
        /// To see the logbooks in memory use another tool of the Library- "ShowLogBooks"
        /// to view what out of process logbooks are currently in memory.
        /// 
		/// All error messages are shown via a MessageBox
		/// </summary>
		public static void EditConfigFile( string theConfigFile )
		{
			ITLogLib.RunApplication( theConfigFile );
		}

		/// <summary>
		/// This starts the (out of process) log Server Editor with the current configuration file
		/// </summary>
		public static void EditServerConfigFile()
		{
			// The file name is looked up in the registry only once. After that the cached value is
			// reused, even if the registry changes.
			if ( mServerConfigFile == null )
			{
				try
				{
					GetServerConfigName();
				}
				catch ( Exception ex )
				{
					MessageBox.Show( "Could not open server configuration dialog" );
					return;
				}
				// Something went wrong getting the logserver dialog
			}
			// If the registry value was read successfully, it is opened here whatever its content
			// is.
			ITLogLib.RunApplication( mServerConfigFile );
		}

		/// <summary>
		/// This starts the application which shows the actual logfile
		/// </summary>
		public static void ShowLogFile()
		{
			// The channel can only be opened after initialization, so this may throw a
			// LoggingException if initialization fails.
			InitializeLog();
			ITOutputLogChannel logchannel = ITLogLib.OpenLogChannel( mChannelName );
			if ( logchannel == null )
			{
				throw new Exception( "Cannot open logBook" );
			}
			if ( logchannel.CurrentLogFile == null )
			{
				throw new Exception( "Log file empty" );
			}
			ITLogLib.RunApplication( logchannel.CurrentLogFile );
		}

		#region static

		public bool LogInfo( string message )
		{
			return Log( message, LoggingLevel.Info );
		}

		public bool LogWarning( string message )
		{
			return Log( message, LoggingLevel.Warning );
		}

		public bool LogError( string message )
		{
			return Log( message, LoggingLevel.Error );
		}

		public bool LogAlarm( string message )
		{
			return Log( message, LoggingLevel.Alarm );
		}

		public bool LogException( System.Exception e )
		{
			// A ThreadAbortException is logged as a warning, not an error. The instance overload
			// does this, but the static LogException always logs at Error.
			if ( e is System.Threading.ThreadAbortException )
				return Log( e.ToString(), LoggingLevel.Warning );
			return Log( e.ToString(), LoggingLevel.Error );
		}

		public static bool LogInfo( string theModule, string theCase, string message )
		{
			return Log( theModule, theCase, message, LoggingLevel.Info );
		}

		public static bool LogWarning( string theModule, string theCase, string message )
		{
			return Log( theModule, theCase, message, LoggingLevel.Warning );
		}

		public static bool LogError( string theModule, string theCase, string message )
		{
			return Log( theModule, theCase, message, LoggingLevel.Error );
		}

		public static bool LogAlarm( string theModule, string theCase, string message )
		{
			return Log( theModule, theCase, message, LoggingLevel.Alarm );
		}

		public static bool LogException( string theModule, string theCase, Exception e )
		{
			return Log( theModule, theCase, e.ToString(), LoggingLevel.Error );
		}

		/// <summary>
		/// General logging method
		/// </summary>
		/// <param name="message">Actual message to log</param>
		/// <param name="logLevel">The logging level info,warning,error</param>
		public bool Log( string message, LoggingLevel logLevel )
		{
			// Uses the module and case cached on this instance. The default constructor leaves
			// both as "XClyps".
			return Log( mModule, mCase, message, logLevel );
		}


		/// <summary>
		/// General logging method
		/// </summary>
		/// <param name="message">Actual message to log</param>
		/// <param name="logLevel">The logging level info,warning,error</param>
		/// <param name="module">What module or area is this in?</param>
		/// <param name="logCase">What is this problem related too.</param>
		public static bool Log( string theModule, string theCase, string message, LoggingLevel logLevel )
		{
			try
			{
				InitializeLog();
				// Any exception other than a LoggingException is swallowed and still reported as
				// success (true). Only a failed initialization or a QuickLog that returns false
				// yields false.
				if ( !ITLogLib.QuickLog( theModule, theCase, PrepareDefaultString() + message, (LogItemType)logLevel ) )
				{
					throw new LoggingException( LoggingExceptionType.MessageFailed, ITLogLib.LastErrorDescription );
				}
				return true;
			}
			catch ( LoggingException )
			{
				return false;
			}
			catch ( Exception e )
			{
				return true;
			}
		}


		/// <summary>
		/// Checks if there is vallid serverconfig file, and stores it in mServerConfigFile
		/// </summary>
		private static void GetServerConfigName()
		{
			string key = "SOFTWARE\\iTech Software\\iTech Logging 2\\ITLogServer\\Settings";
			RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( key );

			// Throws if the key or value is absent, because OpenSubKey returns null for a missing
			// key and GetValue returns null for a missing value. EditServerConfigFile relies on
			// this throw to show its message box.
			mServerConfigFile = regKey.GetValue( "CurrentConfigFile" ).ToString();

		}

		/// <summary>
		/// This method creates a String with some extra 
		/// informations of the logged process (useful for debugging)
		/// </summary>
		/// <returns>
		/// PID: TID: 
		/// </returns>
		private static String PrepareDefaultString()
		{
			String returns = "";
			// The prefix looks like "1234: 5678: ", with the process id followed by the thread id,
			// and it is prepended to every message.
			returns = Process.GetCurrentProcess().Id.ToString();
			returns += ": ";
			// GetCurrentThreadId returns the OS thread id, not the managed thread id, so it can be
			// matched against external tools.
			returns += System.AppDomain.GetCurrentThreadId().ToString();
			returns += ": ";
			return returns;
		}


		/// <summary>
		/// Initializes the logging library with the application name and config file, if it is not initialized yet
		/// </summary>
		private static void InitializeLog()
		{
			// Every log call goes through this check, so the library is set up lazily on first use
			// and again after any Deinitialize.
			if ( ITLogLib.IsInitialized )
			{
				// Already initialized
				return;
			}
			if ( !ITLogLib.Initialize( mAppName, mLogFileName, "YOUR-ITLOGLIB-LICENSE-KEY" ) )
			{
				throw new LoggingException( LoggingExceptionType.InitializeFail, ITLogLib.LastErrorDescription );
			}

		}

		/// <summary>
		/// Save current config file and deinitialize logging
		/// </summary>
		/// <remarks></remarks>
		/// 
		public static void DeinitializeLog()
		{
			// After this call, the next log call initializes the library again with the current
			// name and config file.
			ITLogLib.Deinitialize();
		}
		#endregion
	}//end of class


    /// <summary>
    /// Factory to create the Exception handler
    /// </summary>
    public class LoggerFactory : ILoggerFactory, IManagedObject
    {
        #region ILoggerFactory Members
        public LoggerFactory()
        {
        }
        /// <summary>
        /// Creates an instance of the LoggingObject
        /// </summary>
        /// <param name="module"></param>
        /// <param name="caseValue"></param>
        /// <returns></returns>
        public ILogger CreateNewLogger(string module, string caseValue)
        {
            return new Logger(module, caseValue);
        }
        #endregion

        #region ILoggerFactory Members


        ILogger ILoggerFactory.CreateNewLogger()
        {
            return new Logger();
        }

        #endregion

        #region IManagedObject Members

        public void ShuttingDown()
        {
        }

        public object ManagedObject
        {
            get { return this; }
        }

        public string MOName
        {
            get	{ return "logger"; }
        }


        /// <summary>
        /// Always returns false. The repository receives an instance that is already constructed,
        /// through the static constructor.
        /// </summary>
        public bool Create()
        {
            return false;
        }

        public string MOID
        {
            get { return "B43F9670-068B-41d5-8BA9-20787B17E171"; }
        }

        public bool Local
        {
            get { return true; }
        }


        #endregion
    }

}//end of namespace
