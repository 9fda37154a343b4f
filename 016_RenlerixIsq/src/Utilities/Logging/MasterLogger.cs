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
            set { ITechLogger.Logger.ConfigFile = value; }
        }

        public string ApplicationName
        {
            set { ITechLogger.Logger.ApplicationName = value; }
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
        /// The caller's frame is read from a text stack trace. Index 4 has to line up with the
        /// caller of the public Log* method: Environment.StackTrace adds its own frames, then come
        /// this method and the Log* method. Adding or removing a wrapper level, or inlining, shifts
        /// which frame is read.
        /// </summary>
        private void GetLoggerInfo(out string module, out string @case)
        {
            // We use a stack trace to get the module and case of the logging
            string trace = Environment.StackTrace;
            string[] lines = trace.Split('\n');

            // We should have gotten past the first 4 or so lines which are only helpers
            // we could have gone up with a stack frame, but that calls the JIT... so we use
            // STRING PARSING!
            string line = lines[4];

            // Lines are of form: 'at <method> in <file>'
            int index = line.IndexOf("at ");
            line = line.Remove(0, index + 3);
            // Without file info, for example when no PDB is present, "in " is missing and the
            // whole remainder is kept.
            index = line.IndexOf("in ");
            if (index > -1) line = line.Substring(0, index);

            // Strip the method name, then the module is everything before the last period
            // and the case is the last period-separated item
            index = line.LastIndexOf('.');
            line = line.Substring(0, index);
            // A trailing period is trimmed before the second split.
            if (line.EndsWith(".")) line = line.Substring(0, line.Length - 1);
            index = line.LastIndexOf('.');
            if (index > -1)
            {
                module = line.Substring(0, index);
                @case = line.Substring(index + 1);
            }
            else
            {
                // With no period left, both parts are empty, so all such callers share one logger
                // under empty names.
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
