using System;
using System.Collections.Generic;
using System.Linq;


using Renlerix.Time;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;

using System.Runtime.CompilerServices;
using System.Threading;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    /// <summary>
    /// Periodically polls state information from the lyric interface and notifies consumers.
    /// </summary>
    public class LyricInvestigator : IDisposable
    {
        // Stores the scene snapshots of the last poll
        private ScenePlayoutSnapshot[] cachedSceneSnapshots;          // with lock sceneSnapshotsLock
        /// <summary>
        /// Guards cachedSceneSnapshots, which the polling thread writes and GetInvestigationResults
        /// reads from other threads.
        /// </summary>
        private object sceneSnapshotsLock;

        private LogicalFrameBuffer logicalFrameBuffer;
        
        // When the LyricInvestigator gets new data, it will publish that data over this event.
        public event EventHandler LyricPolled
        {
            // Synchronized accessors keep concurrent subscribe and unsubscribe calls from losing a
            // handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { lyricPolledEventHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { lyricPolledEventHandler -= value; }
        }
        private EventHandler lyricPolledEventHandler;
        private const int PollingThreadJoinPeriod = 1000;
        /// <summary>
        /// Volatile so the polling loop sees Dispose clearing it without holding a lock.
        /// </summary>
        private volatile bool isPolling;

        private Thread pollingThread;

        public LyricInvestigator(LogicalFrameBuffer logicalFrameBuffer)
        {
            this.logicalFrameBuffer = logicalFrameBuffer;

            // Create locks
            sceneSnapshotsLock = new object();
            animatingWaitLock = new object();
            effectInAnimatingWaitLock = new object();

            // Turn on the main polling thread
            isPolling = true;
            // The thread starts inside the constructor, so polling and the LyricPolled event can
            // begin before the caller has subscribed.
            pollingThread = new Thread(new ThreadStart(PollLyric));
            pollingThread.Priority = ThreadPriority.AboveNormal;
            // As a background thread it does not keep the process alive if Dispose is never
            // called.
            pollingThread.IsBackground = true;
            pollingThread.Start();
        }

        #region IDisposable Members

        /// <summary>
        /// Implementation of IDisposable.
        /// Kills the investigator's thread.
        /// </summary>
        public void Dispose()
        {
            isPolling = false;

            try
            {
                // Abort interrupts a sleep or wait at once instead of waiting out the poll
                // interval; Join then allows up to one second for it to end.
                pollingThread.Abort();
                pollingThread.Join(PollingThreadJoinPeriod);
                // Readers see an empty array after disposal rather than stale scenes.
                cachedSceneSnapshots = new ScenePlayoutSnapshot[0];
            }
            catch { }
        }

        #endregion IDisposable Members

        #region Private methods (expendable)

        /// <summary>
        /// Applies the retake rule. In short, we always want to know about the current data in the
        /// scene's Output frame. But if the Output frame is non-existent, then know about the Canvas frame.
        /// </summary>
        /// <param name="snapshots"></param>
        /// <returns></returns>
        static ScenePlayoutSnapshot[] ApplyRetakeRule(IEnumerable<ScenePlayoutSnapshot> snapshots)
        {
            // Canvas snapshots are added first and Output snapshots after them, and each snapshot
            // is kept only once. With A on canvas only and B on both, the result is [A, B].
            List<ScenePlayoutSnapshot> returnList = new List<ScenePlayoutSnapshot>();
            foreach (ScenePlayoutSnapshot snapshot in snapshots)
            {
                if (snapshot.IsOnCanvas)
                    returnList.Add(snapshot);
            }

            foreach (ScenePlayoutSnapshot snapshot in snapshots)
            {
                if (snapshot.IsOnOutput && !returnList.Contains(snapshot))
                    returnList.Add(snapshot);
            }

            return returnList.ToArray();
        }

        /// <summary>
        /// Returns current logical frame buffer status, cached from last poll.
        /// </summary>
        /// <returns></returns>
        public ScenePlayoutSnapshot[] GetInvestigationResults()
        {
            // The array reference is swapped whole on each poll, so callers get a consistent
            // snapshot set. The result is null until the first poll completes.
            ScenePlayoutSnapshot[] returnView = null;
      
            lock (sceneSnapshotsLock) 
                returnView = cachedSceneSnapshots;
          
            return returnView;
        }

        private bool HasEffectInAnimating()
        {
            return logicalFrameBuffer.ActiveTransition == Transition.EffectIn;
        }

        private bool HasAnimatingScene()
        {
            ScenePlayoutSnapshot[] sps = null;
            // This reads straight from the frame buffer, not from the cache, so the answer can be
            // newer than the last poll.
            lock (sceneSnapshotsLock)
                sps = this.logicalFrameBuffer.GetSceneSnapshots();

            return HasAnimatingScene(sps);
        }

        private static bool HasAnimatingScene(IEnumerable<ScenePlayoutSnapshot> snapshots)
        {
            foreach (ScenePlayoutSnapshot snapshot in snapshots)
                if (snapshot.IsAnimating) return true;

            return false;
        }

        /// <summary>
        /// Allow message senders to wait while the currently animating lyric effect
        /// is completed.
        /// </summary>
        public void WaitWhileEffectInAnimating()
        {
            // The check and the wait are not atomic. A pulse that arrives between them is lost,
            // and the caller then waits until the next poll pulses again.
            if (HasEffectInAnimating())
                lock (effectInAnimatingWaitLock)
                    System.Threading.Monitor.Wait(effectInAnimatingWaitLock);
        }

        /// <summary>
        /// Allow message senders to wait while there are any currently animating scenes.
        /// </summary>
        public void WaitWhileSceneAnimating()
        {
            // Same pattern as the effect wait: the caller blocks until a poll finds no animating
            // scene and calls PulseAll.
            if (HasAnimatingScene())
            lock (animatingWaitLock)
                System.Threading.Monitor.Wait(animatingWaitLock);
        }

        /// <summary>
        /// Wait lock for the WaitWhileSceneAnimating method
        /// </summary>
        private object animatingWaitLock;

        /// <summary>
        /// Wait lock for the WaitWhileEffectAnimating method.
        /// </summary>
        private object effectInAnimatingWaitLock;

        /// <summary>
        /// Starts signalled, so the first event-driven poll runs without waiting.
        /// </summary>
        private ManualResetEvent pollingEvent = new ManualResetEvent(true);

        /// <summary>
        /// Task run on a background thread. Reads the scene snapshots from the logical frame buffer, fires an event.
        /// </summary>
        private void PollLyric()
        {
            // Tracks when the last external poll request arrived. It is used below to leave
            // backed-up mode after 2 seconds.
            DateTime LastPollEventTime = System.DateTime.Now;

            while (isPolling)
            {
                // Insert a delay in between queries. Query then wait, because this is the alternative to the commands...
                if (PluginConfiguration.Instance.LyricInterface_StatusViaEvents)
                {
                    // Updates timestamps to pretend that Lyric is available.
                    ISQLyricPlugin.LastLyricResponseTimestamp = DateTime.Now;

                    // While this flag is false, ExecuteNextPoll signals the event. While it is
                    // true, ExecuteNextPoll only marks polling as backed up.
                    isPollingActive = false;

                    // In backed-up mode, requests come in faster than polls finish, so the loop
                    // polls on the fixed interval instead of waiting for each signal.
                    if (this.isPollingBackedUp)
                        Thread.Sleep(PluginConfiguration.Instance.General_LyricPollInterval);
                    else
                    {
                        // A timeout still falls through to a poll, so state is refreshed at least
                        // once per WaitOne timeout.
                        if (this.pollingEvent.WaitOne(PluginConfiguration.Instance.LyricInterface_WaitOneTimeout, false))
                        {
                            LastPollEventTime = System.DateTime.Now;
                            this.isPollingBackedUp = true;
                        }
                    }

                    isPollingActive = true;
                }
                else
                {
                    Thread.Sleep(PluginConfiguration.Instance.General_LyricPollInterval);
                }

                // Updates timestamps to pretend that Lyric is available.
                ISQLyricPlugin.LastLyricResponseTimestamp = DateTime.Now;
                ISQLyricPlugin.WaitingForLyricToReturn = true;

                // Capture the state information
                ScenePlayoutSnapshot[] oldSnapshots = cachedSceneSnapshots; // no need for lock; caching on same thread
                ScenePlayoutSnapshot[] newSnapshots = ApplyRetakeRule(this.logicalFrameBuffer.GetSceneSnapshots());

                // Lock the cached state variable and update it
                lock (sceneSnapshotsLock)
                {
                    // Waiters are pulsed while sceneSnapshotsLock is held. Lock order is snapshots
                    // lock, then wait lock; a waiter holds only the wait lock, so no cycle forms.
                    cachedSceneSnapshots = newSnapshots;

                    // Wake up waiters once nothing is animating any more
                    if (!HasAnimatingScene(this.cachedSceneSnapshots))
                        lock (animatingWaitLock)
                            System.Threading.Monitor.PulseAll(animatingWaitLock);

                    if (!HasEffectInAnimating())
                        lock (effectInAnimatingWaitLock)
                            System.Threading.Monitor.PulseAll(effectInAnimatingWaitLock);
                }

                // Updates timestamps to pretend that Lyric is available.
                ISQLyricPlugin.LastLyricResponseTimestamp = DateTime.Now;
                ISQLyricPlugin.WaitingForLyricToReturn = false;

                // If state data has changed, publish event to data consumers
                EventHandler handler = lyricPolledEventHandler;
                if (HasSceneSnapshotsChanged(oldSnapshots) && handler != null)
                    handler(this, EventArgs.Empty);

                // Reset the polling flag if ~2 seconds have passed since the last polling event.
                if (DateTime.Now.Subtract(LastPollEventTime).TotalMilliseconds > 2000)
                {
                    this.isPollingBackedUp = false;
                    this.pollingEvent.Reset();
                }
            }
        }

        private bool HasSceneSnapshotsChanged(IEnumerable<ScenePlayoutSnapshot> snapshots)
        {
            // Compares the previous poll's snapshots with the new cache. A null on either side
            // counts as a change, so the first poll always raises the event.
            return snapshots == null || this.cachedSceneSnapshots == null || !snapshots.SequenceEqual(this.cachedSceneSnapshots);
        }

        private volatile bool isPollingActive;

        private bool isPollingBackedUp;

        /// <summary>
        /// Executes the next polling operation.
        /// </summary>
        public void ExecuteNextPoll()
        {
            // A request that arrives during a poll is not queued. It switches the loop to interval
            // polling for the next cycles instead.
            if (this.isPollingActive)
            {
                this.isPollingBackedUp = true;
                return;
            }

            pollingEvent.Set();
        }

        #endregion Private members


    }
}
