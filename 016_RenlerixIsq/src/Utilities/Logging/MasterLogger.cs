using System;
using System.Collections.Generic;
using System.Linq;
using Renlerix.Logging;

namespace Renlerix.Isq.Utilities.Logging
{
    /// <summary>
    /// Take the mess out of logging. Get a single log instance for each module/case 
    /// where this code is called by simply calling logger.LogInfo. No more copying
    /// clunky instances from file to file. The mess is done here for you.
    /// Ensure first, though, that a logger configuration file has been created for 
    /// this application and that it is set up properly!
    /// </summary>
    public class MasterLogger
    {
        private static MasterLogger sInstance = new MasterLogger();
        public static MasterLogger Instance { get { return sInstance; } }

        /// <summary>
        /// These write-only settings go straight to ITechLogger.Logger. They are expected to be set
        /// before the first log call creates loggers.
        /// </summary>
        public string ConfigurationFile
        {
            set { Renlerix.Logging.ITechLogger.Logger.ConfigFile = value; }
        }

        public string ApplicationName
        {
            set { Renlerix.Logging.ITechLogger.Logger.ApplicationName = value; }
        }

        // Keep loggers in a dictionary based on the method the logger was called from, i.e.
        // the module (class name) and case (method name of the caller)
        private Dictionary<SingleLoggerDescription, SingleLogger> mLoggers = new Dictionary<SingleLoggerDescription, SingleLogger>();
        private object mLoggersLock = new object();

        private MasterLogger() { }

        /// <summary>
        /// Loggers are cached per module and case pair. Lookup and creation both happen under the
        /// lock, so concurrent first calls create only one SingleLogger. SingleLoggerDescription
        /// has to supply value equality for the cache to hit.
        /// </summary>
        private SingleLogger GetLogger(string module, string @case)
        {
            SingleLoggerDescription lld = new SingleLoggerDescription()
            {
                Module = module,
                Case = @case
            };

            lock (mLoggersLock)
            {
                // See if we have this logger already
                if (mLoggers.ContainsKey(lld))
                    return mLoggers[lld];

                SingleLogger logger = new SingleLogger(lld.Module, lld.Case);
                mLoggers.Add(lld, logger);
                return logger;
            }
        }

        /// <summary>
        /// The caller's frame is the one above the public Log* method: frame 0 is this method and
        /// frame 1 the Log* method. The module is the caller's namespace and the case its class
        /// name; a stack too shallow to hold a caller gives empty names.
        /// </summary>
        private void GetLoggerInfo(out string module, out string @case)
        {
            System.Reflection.MethodBase method = new System.Diagnostics.StackFrame(2, false).GetMethod();
            if (method != null && method.DeclaringType != null)
            {
                module = method.DeclaringType.Namespace ?? string.Empty;
                @case = method.DeclaringType.Name;
            }
            else
            {
                module = string.Empty;
                @case = string.Empty;
            }
        }

        #region ILogger impl


        public void LogInfo(string message)
        {
            string module, @case;
            GetLoggerInfo(out module, out @case);
            SingleLogger logger = GetLogger(module, @case);
            logger.Logger.LogInfo(message);
        }

        public void LogWarning(string message)
        {
            string module, @case;
            GetLoggerInfo(out module, out @case);
            SingleLogger logger = GetLogger(module, @case);
            logger.Logger.LogWarning(message);
        }

        public void LogError(string message)
        {
            string module, @case;
            GetLoggerInfo(out module, out @case);
            SingleLogger logger = GetLogger(module, @case);
            logger.Logger.LogError(message);
        }

        public void LogAlarm(string message)
        {

            string module, @case;
            GetLoggerInfo(out module, out @case);
            SingleLogger logger = GetLogger(module, @case);
            logger.Logger.LogAlarm(message);
        }

        public void LogException(Exception ex)
        {

            string module, @case;
            GetLoggerInfo(out module, out @case);
            SingleLogger logger = GetLogger(module, @case);
            logger.Logger.LogException(ex);
        }

        #endregion
    }
}
