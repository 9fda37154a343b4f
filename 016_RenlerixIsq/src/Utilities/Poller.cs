/*
 * Runs a loop on a background thread that alternates between subclass hooks and a timed wait on an
 * auto-reset event. Each pass calls IntervalStartActions, waits, then calls IntervalEndActions,
 * and ThreadStartActions and ThreadEndActions bracket the loop. ExecuteNextPoll, called from other
 * threads, either ends the current wait early or marks a pending poll through shared volatile
 * flags. Start launches the thread; Stop or Dispose wakes it and ends the loop.
 */
using System;
using System.Threading;

namespace Renlerix.Isq.Utilities
{
    public abstract class Poller : IDisposable
    {
        #region Declarations

        private const string DefaultThreadName = "Unnamed Poller";
        private const ThreadPriority DefaultThreadPriority = ThreadPriority.Normal;

        /// <summary>
        /// Stop waits at most this many milliseconds for the thread, then returns whether or not it
        /// has ended.
        /// </summary>
        private const int ThreadJoinTimeout = 2000;

        private const FrequencyMethod DefaultFrequencyMethod = FrequencyMethod.IntervalBased;
        /// <summary>
        /// These are millisecond timeouts for WaitOne; the event-based wait is the long fallback
        /// used when no signal arrives.
        /// </summary>
        private const int DefaultEventPollingFrequency = 5000;
        private const int DefaultIntervalPollingFrequency = 100;

        private string mThreadName = DefaultThreadName;
        private ThreadPriority mThreadPriority = DefaultThreadPriority;
        private Thread mPollerThread;
        private volatile bool mThreadActive;
        private AutoResetEvent mResetEvent;

        /// <summary>
        /// True from the end of one wait until the start of the next, while IntervalEndActions and
        /// IntervalStartActions run.
        /// </summary>
        private volatile bool mPollingActive;
        private volatile bool mBackedUpPoll;

        private volatile FrequencyMethod mFrequencyMethod = DefaultFrequencyMethod;
        private volatile int mEventPollingFrequency = DefaultEventPollingFrequency;
        private volatile int mIntervalPollingFrequency = DefaultIntervalPollingFrequency;

        #endregion

        #region Enums

        public enum FrequencyMethod
        {
            IntervalBased,
            EventBased,
            /// <summary>
            /// The aliases share values with the longer names, so Interval equals IntervalBased.
            /// </summary>
            Interval = IntervalBased,
            Event = EventBased
        }

        #endregion

        #region Properties

        protected int EventPollingFrequency
        {
            get
            {
                return mEventPollingFrequency;
            }
            set
            {
                // Zero or negative values fall back to the default, so setting 0 stores 5000.
                mEventPollingFrequency = (value > 0) ? value : DefaultEventPollingFrequency;
            }
        }

        protected int IntervalPollingFrequency
        {
            get
            {
                return mIntervalPollingFrequency;
            }
            set
            {
                mIntervalPollingFrequency = (value > 0) ? value : DefaultIntervalPollingFrequency;
            }
        }

        public int PollingFrequency
        {
            get
            {
                // Uses whichever backing value matches the current mode, so changing PollingMethod
                // later changes which frequency this property reads and writes.
                return (PollingMethod == FrequencyMethod.EventBased) ? EventPollingFrequency : IntervalPollingFrequency;
            }
            set
            {
                if (PollingMethod == FrequencyMethod.EventBased)
                {
                    EventPollingFrequency = value;
                }
                else
                {
                    IntervalPollingFrequency = value;
                }
            }
        }

        public FrequencyMethod PollingMethod
        {
            get
            {
                return mFrequencyMethod;
            }
            set
            {
                mFrequencyMethod = value;
            }
        }

        #endregion

        #region Constructors

        public Poller()
        {
            // Each Set releases one WaitOne and the event then resets itself.
            mResetEvent = new AutoResetEvent(false);
        }

        public Poller(string name) : this()
        {
            mThreadName = name;
        }

        public Poller(string name, ThreadPriority priority) : this(name)
        {
            mThreadPriority = priority;
        }

        #endregion

        #region Methods

        #region IDisposable members

        public virtual void Dispose()
        {
            Stop();
        }

        #endregion

        protected virtual void ExecuteNextPoll()
        {
            // During a pass the request is only recorded, and the next wait uses the short
            // interval timeout instead of being skipped.
            if (mPollingActive)
            {
                mBackedUpPoll = true;
                return;
            }

            // Between passes the thread is blocked in WaitOne, so this lets the next pass start
            // without waiting out the timeout.
            mResetEvent.Set();
        }

        #region Start / Stop

        public virtual void Start()
        {
            mThreadActive = true;

            mPollerThread = new Thread(PollerThread);
            // A background thread does not keep the process alive if Stop is never called.
            mPollerThread.IsBackground = true;
            mPollerThread.Name = mThreadName;
            mPollerThread.Priority = mThreadPriority;
            mPollerThread.Start();
        }

        public virtual void Stop()
        {
            mThreadActive = false;
            // Wakes the thread early. Because the flag is checked only at the top of the loop,
            // IntervalEndActions still runs once more before the loop exits.
            mResetEvent.Set();
            if (mPollerThread != null)
                mPollerThread.Join(ThreadJoinTimeout);
        }

        #endregion

        private void PollerThread()
        {
            ThreadStartActions();

            while (mThreadActive)
            {
                IntervalStartActions();

                mPollingActive = false;

                // A pending backed-up poll forces the interval timeout even in event mode, so with
                // the defaults the wait is 100 ms instead of 5000.
                if ((PollingMethod == FrequencyMethod.EventBased) && !mBackedUpPoll)
                {
                    mResetEvent.WaitOne(EventPollingFrequency, false);
                }
                else
                {
                    mResetEvent.WaitOne(IntervalPollingFrequency, false);
                }

                // This is set before the hooks run, so ExecuteNextPoll calls made during them are
                // recorded as backlog.
                mPollingActive = true;
                mBackedUpPoll = false;

                IntervalEndActions();
            }

            // This runs on the poller thread, and it may run after Stop's join has already timed
            // out.
            ThreadEndActions();
        }

        protected virtual void IntervalStartActions()
        {
        }

        protected virtual void IntervalEndActions()
        {
        }

        protected virtual void ThreadStartActions()
        {
        }

        protected virtual void ThreadEndActions()
        {
        }

        #endregion
    }
}
