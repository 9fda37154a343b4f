/*
 * Polls a channel controller on a timer for its audio track values and hands them to subscribers.
 * The constructor hooks the timer's Tick to mTimer_Tick, which calls the virtual GetValues, whose
 * base version runs CheckNewAudioBars. Start and Stop drive the timer. Each check reads the values
 * into mAudioBars and then raises UpdateAudioBarsEvent, both under a lock on the instance.
 */
using System;
using System.Threading;
using Renlerix.Utility;
using System.Threading;
using Renlerix.Time;


namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
    public class ChannelPoller : IDisposable
    {
        public event UpdateAudioBars UpdateAudioBarsEvent;
        protected ThreadTimer mTimer;
        protected int[] mAudioBars;
        /// <summary>
        /// Backing value for Duration; the constructor sets the timer to 100 directly, so the two
        /// differ until Duration is assigned.
        /// </summary>
        protected int mTimeInterval = 35;
        protected IChannelController mController;

        protected ILogger mLogger;
        public ILogger Logger
        {
            get { return mLogger; }
            set { mLogger = value; }
        }
        protected bool mDisposed = false;

        public ChannelPoller(IChannelController controller)
        {
            this.Logger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ChannelPlugIn", "ChannelPoller");
            mTimer = new ThreadTimer();

            mTimer.Duration = 100;
            mTimer.Tick += new Tick(mTimer_Tick);

            mController = controller;

            Logger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ChannelPlugIn", "ChannelPoller");
        }

        ~ChannelPoller()
        {
            Dispose();
        }

        public int Duration
        {
            get { return mTimeInterval; }
            // Stores the value and forwards it to the timer, so later ticks use the new interval.
            set
            {
                mTimeInterval = value;
                mTimer.Duration = mTimeInterval;
            }
        }

        public int[] AudioBars
        {
            // Null until a poll has read values from the controller.
            get { return mAudioBars; }
        }


        public void Start()
        {
            mTimer.Start();
        }

        public void Stop()
        {
            mTimer.Stop();
            mLogger.LogInfo("Timer stopped");
        }

        private void mTimer_Tick()
        {
            GetValues();
        }


        /// <summary>
        /// Subclasses can override this to do more per tick; the bars update only if
        /// CheckNewAudioBars still runs.
        /// </summary>
        protected virtual void GetValues()
        {
            CheckNewAudioBars();
        }

        protected void CheckNewAudioBars()
        {
            lock (this)
            {
                try
                {
                    // With no controller the previous array is kept and the event is still raised
                    // with it.
                    if (mController != null)
                    {
                        mAudioBars = mController.GetAudioTrackValues();
                    }
                }
                catch (System.NullReferenceException ex)
                {
                    // A NullReferenceException from the read is logged and the event is skipped
                    // for this tick.
                    mLogger.LogInfo(ex.ToString());
                    return;
                }

                try
                {
                    if (UpdateAudioBarsEvent != null)
                    {
                        UpdateAudioBarsEvent(mAudioBars);
                    }
                }
                catch (System.Exception e)
                {
                    // Handler exceptions are logged here and not passed on to the timer callback.
                    mLogger.LogException(e);
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The flag makes later calls, such as the finalizer's after an explicit Dispose, do
            // nothing.
            if (!mDisposed)
            {
                mDisposed = true;

                if (mTimer != null)
                {
                    mTimer.Tick -= new Tick(mTimer_Tick);
                    mTimer.Dispose();
                    mTimer = null;
                }
                mController = null;

                mLogger.LogInfo("ChannelPoller disposed");
            }
        }

        #endregion
    }
}
