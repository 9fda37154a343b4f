/*
 * Exception type for logging failures. The typed constructors turn a LoggingExceptionType into an
 * int and use it to index mErrorStrings, which gives a fixed prefix. Any caller message is added
 * after ": ".
 */
using System;

namespace Renlerix.Utility.Logging
{
    public class LoggingException : Exception
    {
        public LoggingException()
            : base()
        {
        }

        public LoggingException(string message)
            : base(message)
        {
        }

        public LoggingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The enum's int value must be 0 to 2, or the array lookup throws IndexOutOfRangeException
        /// instead of building this exception.
        /// </summary>
        public LoggingException(LoggingExceptionType type)
            : base(mErrorStrings[(int) type])
        {
        }

        /// <summary>
        /// For example, the type with int value 0 and message "disk full" gives "Could not
        /// initialize log file: disk full".
        /// </summary>
        public LoggingException(LoggingExceptionType type, string message)
            : base(mErrorStrings[(int) type] + ": " + message)
        {
        }

        public LoggingException(LoggingExceptionType type, string message, Exception innerException)
            : base(mErrorStrings[(int)type] + ": " + message, innerException)
        {
        }

        /// <summary>
        /// The order of entries has to match the LoggingExceptionType numeric values, because the
        /// index is the enum's int value.
        /// </summary>
        private static String[] mErrorStrings = { "Could not initialize log file",
                                                  "Could not add message to log file",
                                                  "An unknown logging error occurred"
                                                };

    }
}
