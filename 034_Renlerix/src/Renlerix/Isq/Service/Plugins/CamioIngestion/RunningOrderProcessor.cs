using System;
using System.Collections.Generic;
using System.Threading;
using Renlerix.Camio;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion
{
    /// <summary>
    /// This class processes bmml passed through CamioPlaylistService.
    /// </summary>
    public class RunningOrderProcessor
    {
        /// <summary>
        /// The reference to the playlist processor from which this instance received bmml.
        /// </summary>
        private readonly CamioPlaylistService playlistService;

        /// <summary>
        /// The bmmls received from the playlist processor.
        /// </summary>
        private readonly Queue<IParseableRunningOrder> runningOrderQueue;

        /// <summary>
        /// The synchroniztion object for queue locks.
        /// </summary>
        private readonly Object runningOrderQueueLock;

        /// <summary>
        /// The flag indicating whether to keep processing.
        /// </summary>
        private volatile Boolean keepProcessing;

        /// <summary>
        /// The thread that processes running orders.
        /// </summary>
        private Thread processingThread;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="playlistService">The playlist service.</param>
        public RunningOrderProcessor(CamioPlaylistService playlistService)
        {
            this.playlistService  = playlistService;
            this.keepProcessing   = false;

            this.runningOrderQueue     = new Queue<IParseableRunningOrder>();
            this.runningOrderQueueLock = new Object();

            // The worker is a background thread, so it does not keep the process alive; Stop
            // replaces it because a Thread can only be started once.
            this.processingThread = new Thread(this.Process) { IsBackground = true };
        }

        /// <summary>
        /// Enqueues a new BMML for processing.
        /// </summary>
        /// <param name="runningOrder">The running order.</param>
        public void Enqueue(IParseableRunningOrder runningOrder)
        {
            lock (this.runningOrderQueueLock)
            {
                // Pulse runs under the same lock, so a worker checking Count cannot miss this item
                // between its check and its Wait.
                this.runningOrderQueue.Enqueue(runningOrder);
                CamioLogger.LogInfo("bmml enqueued.");

                // signal the watchers
                Monitor.Pulse(this.runningOrderQueueLock);
            }
        }

        /// <summary>
        /// Starts the processor to process BMML.
        /// </summary>
        public void Start()
        {
            this.keepProcessing = true;
            this.processingThread.Start();

            CamioLogger.LogInfo("bmml processor started.");
        }

        /// <summary>
        /// Stops the running order processor.
        /// </summary>
        public void Stop()
        {
            // The flag is cleared before pulsing so that the woken worker sees false when it
            // re-checks the loop condition and exits.
            this.keepProcessing = false;

            // signal to abort waiting
            lock (this.runningOrderQueueLock)
            {
                // Pulse must be called while holding the lock; it wakes the worker if it is
                // blocked in Monitor.Wait on an empty queue.
                Monitor.Pulse(this.runningOrderQueueLock);
            }

            try
            {
                // Blocks until the current ProcessBmml call finishes; orders still queued stay in
                // the queue and are processed after a later Start.
                this.processingThread.Join();
                CamioLogger.LogInfo("bmml processor stopped.");
            }
            catch
            {
                CamioLogger.LogInfo("bmml processor stopped, abnormally.");
            }

            // restart the thread so that start can be called again
            this.processingThread = new Thread(this.Process) { IsBackground = true };
        }

        /// <summary>
        /// The main processing function; to be run by a separate thread.
        /// </summary>
        private void Process()
        {
            while (this.keepProcessing)
            {
                // block to receive from queue
                IParseableRunningOrder runningOrder = null;

                lock (this.runningOrderQueueLock)
                {
                    // After a Wait returns, the loop goes round again and re-checks both
                    // keepProcessing and Count, so a pulse with nothing queued is harmless.
                    if (this.runningOrderQueue.Count == 0)
                    {
                        // this will release our lock and block us until signaled
                        if (this.keepProcessing)
                        {
                            Monitor.Wait(this.runningOrderQueueLock);
                        }
                    }
                    else
                    {
                        // pull from the queue
                        runningOrder = this.runningOrderQueue.Dequeue();

                        // note that we currently maintain our lock
                    }
                }

                // check for empty
                if (runningOrder != null)
                {
                    // ProcessBmml runs outside the lock so Enqueue is not blocked while an order
                    // is processed.
                    CamioLogger.LogInfo("processing bmml.");

                    // process it
                    this.playlistService.ProcessBmml(runningOrder);
                }
            }
        }
    }
}
