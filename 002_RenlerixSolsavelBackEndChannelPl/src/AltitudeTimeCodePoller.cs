/*
 * Raises a parameterless update event on each tick of a thread timer, and logs any exception a
 * handler throws instead of letting it out. Both constructors run Initialize to create the timer
 * and logger, then set the timer's duration; Start and Stop drive the timer, and Dispose releases
 * it.
 */
using System;

using Renlerix.APIs.UI;
using Renlerix.Solsavel.BackEnd;
using Renlerix.Solsavel.BackEnd.Properties;
using Renlerix.Solsavel.BackEnd.LoggingFramework;

using Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn.Properties;
using Renlerix.Utility.Resources;
using Renlerix.Utility;
using Renlerix.Licensing;
using Renlerix.Utility.Diagnostics;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeTimeCodePoller:IDisposable
	{
        public event EmptyDelegate TimeCodeUpdateEvent;

        protected Renlerix.Time.ThreadTimer mTimer;
        protected Renlerix.Utility.ILogger mLogger;
        /// <summary>
        /// Default interval used by the parameterless constructor, in whatever units
        /// ThreadTimer.Duration uses.
        /// </summary>
        protected Int32 mTimeInterval = 15;

        public int Duration
        {
            get { return mTimer.Duration; }
            set
            {
                // Keeps the stored interval in step with the timer, while the getter reads the
                // timer itself.
                mTimeInterval = value;
                mTimer.Duration = mTimeInterval;
            }
        }

        public Renlerix.Utility.ILogger Logger
        {
            get { return mLogger; }
            set { mLogger = value; }
        }


		public AltitudeTimeCodePoller()
		{
            Initialize();
            mTimer.Duration = mTimeInterval;
		}

        public AltitudeTimeCodePoller(Int32 timeInterval)
        {
            Initialize();
            // Applies the given interval to the timer directly, so mTimeInterval keeps its
            // default.
            mTimer.Duration = timeInterval;
        }

        public void Dispose()
        {
            // Setting the timer to null after disposal makes a second Dispose call do nothing, and
            // that call logs nothing.
            if (mTimer != null)
            {
                mTimer.Dispose();
                mTimer = null;
                mLogger.LogInfo("EFX Time Code Poller Disposed.");
            }
        }

        public void Start()
        {
            mTimer.Start();
        }

        public void Stop()
        {
            mTimer.Stop();
            mLogger.LogInfo("EFX Time Code Poller Stopped.");
        }

        /// <summary>
        /// Private helper to setup the timer and configure the logger.
        /// </summary>
        private void Initialize()
        {
            mTimer = new Renlerix.Time.ThreadTimer();
            // The handler is attached here, before Start can run, so every tick reaches
            // mTimer_Tick.
            mTimer.Tick +=new Renlerix.Time.Tick(mTimer_Tick);

            mLogger = Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("EFXPlugIn", "EFXTimeCodePoller");
            mLogger.LogInfo("EFX Time Code Poller Created.");
        }

        private void mTimer_Tick()
        {
            try
            {
                // With no subscribers, a tick does nothing.
                if (TimeCodeUpdateEvent != null)
                    TimeCodeUpdateEvent();
            }
            catch (Exception e)
            {
                // Catching here keeps a failing subscriber's exception from leaving the tick
                // handler.
                mLogger.LogException(e);
            }
        }
    }
}
