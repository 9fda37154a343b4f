/*
 * Wraps one logger created by the default logging factory for a module and case pair, and keeps
 * the pair for reading back.
 */
using Renlerix.Logging;

namespace Renlerix.Isq.Utilities.Logging
{
    /// <summary>
    /// Encapsulates a named logger.
    /// </summary>
    class SingleLogger
    {
        /// <summary>
        /// The only constructor overwrites these defaults, so they are never seen.
        /// </summary>
        private string mModule = "Module";
        public string Module
        {
            get { return mModule; }
        }

        private string mCase = "Case";
        public string Case
        {
            get { return mCase; }
        }

        private ILogger mLogger;
        public ILogger Logger
        {
            get { return mLogger; }
        }

        public SingleLogger(string module, string @case)
        {
            mModule = module;
            mCase = @case;

            // Each instance creates its own logger, so any reuse depends on callers keeping the
            // instance.
            mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger(module, @case);
        }
    }
}
