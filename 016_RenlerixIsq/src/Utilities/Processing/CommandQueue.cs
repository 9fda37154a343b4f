using System;
using System.Collections.Generic;
using System.Threading;

using Renlerix.Isq.Utilities.Logging;

namespace Renlerix.Isq.Utilities.Processing
{
    /// <summary>
    /// Flags enum: values are powers of two so conditions can be combined and tested with a bitwise
    /// AND in QueueCommand.
    /// </summary>
    public enum QueuingConditions
    {
        /// <summary>
        /// There are no options
        /// </summary>
        None = 0,

        /// <summary>
        /// The length of the queue must be smaller than some value
        /// 1 Argument: the maximum number of items that may be in the queue before new additions are discarded (int)
        /// </summary>
        QueueLengthSatisfied = 1 << 0
    }

    /// <summary>
    /// That base class for a basic "fire and forget" command queue processor.  This class contains
    /// a thread for monitoring the execution queue.  Child classes override "ProcessCommand" to execute
    /// commands from the queue.  In addition, child classes populate a queue of "Command" objects which
    /// may be used to carry parameter arguments to command execution.
    /// </summary>
    public abstract class CommandQueue : IDisposable
    {
        /// <summary>
        /// 30 Second process queue timeout value
        /// </summary>
        public const int ProcessTimeout = 30000;

        /// <summary>
        /// 1 Second thread termination join span
        /// </summary>
        public const int ProcessJoinSpan = 1000;

        /// <summary>
        /// The queue of command items
        /// </summary>
        private List<Command> mQueue = new List<Command>();

        /// <summary>
        /// The queue process thread
        /// </summary>
        private Thread mProcessThread;

        /// <summary>
        /// The queue synchronization objects
        /// </summary>
        protected int mQueueTimeout = ProcessTimeout;
        /// <summary>
        /// Guards every read and write of mQueue; derived classes may take it to inspect or change
        /// the queue consistently with the process thread.
        /// </summary>
        protected object mQueueLock = new object();
        /// <summary>
        /// Auto-reset, so one Set wakes the waiting process thread once; Set calls made while no
        /// one waits stay latched until the next wait.
        /// </summary>
        private AutoResetEvent mProcessReset;
        /// <summary>
        /// Set true by the process thread itself and cleared by Dispose; not volatile, so the loop
        /// relies on the wait handle to observe the change promptly.
        /// </summary>
        private bool mProcessRunning;

        /// <summary>
        /// Implement to process commands
        /// </summary>
        /// <param name="command">the command to process</param>
        public abstract void ProcessCommand(Command command);

        /// <summary>
        /// Implement to process errors that occur in the thread loop
        /// </summary>
        /// <param name="ex">The exception that occurred</param>
        public abstract void ProcessErrorHandler(Exception ex);

        /// <summary>
        /// Returns the number of items on the queue
        /// </summary>
        public int Count
        {
            get
            {
                // Read without taking mQueueLock, so the value may be stale while the process
                // thread or a producer is changing the list.
                return mQueue.Count;
            }
        }

        /// <summary>
        /// Provides a constructor for defining a command queue with a normal thread priority (see alternative constructor for other options)
        /// </summary>
        /// <param name="queueName">The name of the queue</param>
        public CommandQueue(string queueName) : this(queueName, ThreadPriority.Normal) { }

        /// <summary>
        /// Provides a constructor for creating a command queue with a specific thread priority.  This constructor
        /// initializes the internal process thread with a thread process method, the specified thread name, and the
        /// orchestration of the internal thread synchronization object.
        /// </summary>
        /// <param name="queueName">the thread/queue name</param>
        /// <param name="priority">the new thread priority</param>
        public CommandQueue(string queueName, ThreadPriority priority)
        {
            // Initialize the synchronization tools
            mProcessReset = new AutoResetEvent(false);

            // Initialize the process thread
            mProcessThread = new Thread(Process);
            // Background so a queue that is never disposed does not keep the process alive at
            // shutdown.
            mProcessThread.IsBackground = true;
            // The Guid suffix keeps thread names distinct when several queues share one queue
            // name, which keeps the start and stop log lines apart.
            mProcessThread.Name = queueName + " (" + Guid.NewGuid().ToString() + ")";
            mProcessThread.Priority = priority;
            // The thread starts before a derived constructor body runs, so ProcessCommand may be
            // called on a partly constructed instance if commands are queued early.
            mProcessThread.Start();
        }

        /// <summary>
        /// Releases managed and unmanaged resources
        /// </summary>
        public virtual void Dispose()
        {
            // Stop the process and release the wait handle
            mProcessRunning = false;
            // Wakes a waiting process thread so it sees the cleared flag without waiting out the
            // timeout; the thread is not joined and the event is not closed here.
            mProcessReset.Set();
        }

        /// <summary>
        /// Provides the thread process method, which monitors the command queue and calls "ProcessCommand"
        /// from within this thread loop.  The thread is terminated when the "mProcessRunning" flag is set to false
        /// </summary>
        private void Process()
        {
            // Log the beginning of thread execution
            MasterLogger.Instance.LogInfo("Thread started -- " + Thread.CurrentThread.Name);

            // Set the running indicator to true
            mProcessRunning = true;

            // Abide
            try
            {
                // Loop while the queue is running
                while (mProcessRunning)
                {
                    // Get the queue length
                    int queueLength = 0;
                    // Snapshot of the length under the lock; the list may grow right after, which
                    // the wait below covers.
                    lock (mQueueLock)
                    {
                        queueLength = mQueue.Count;
                    }

                    // If the queue length is zero then wait for the lifecycle handle
                    if (queueLength == 0)
                    {
                        // On a timeout or a stop request the loop restarts and rechecks the
                        // running flag, so an idle queue rechecks every mQueueTimeout milliseconds
                        // (30000 by default).
                        try
                        {
                            // Wait for an element to added or for the timeout to expire
                            if (mProcessReset.WaitOne(mQueueTimeout, false) == false)
                                continue;

                            // If the running indicator has been cleared then break
                            if (mProcessRunning == false)
                                continue;
                        }
                        // When bombing out route the exception to the handler
                        catch (AbandonedMutexException ex)
                        {
                            // After routing the exception, the loop falls through and rereads the
                            // queue length rather than retrying the wait.
                            ProcessErrorHandler(ex);
                        }
                    }

                    // Get the queue length
                    lock (mQueueLock)
                    {
                        // Reread because a command may have been added between the first check and
                        // the wake-up.
                        queueLength = mQueue.Count;
                    }

                    // If there's queue elements then process
                    if (queueLength > 0)
                    {
                        // Clear the handle signal
                        mProcessReset.Reset();

                        // Get the next item form the queue
                        Command command = null;
                        lock (mQueueLock)
                        {
                            // FIFO order: the oldest command is taken and removed inside the same
                            // lock so two takers can never see the same item.
                            command = mQueue[0];
                            mQueue.RemoveAt(0);
                        }

                        // Process the command and catch exceptions
                        try
                        {
                            // Runs outside the lock, so producers can keep queuing while a long
                            // command executes.
                            ProcessCommand(command);
                        }
                        catch (Exception ex)
                        {
                            // Any exception from a command goes to the handler and the loop
                            // continues; one failing command does not stop the queue.
                            ProcessErrorHandler(ex);
                        }
                    }
                }
            }
            // Handle the thread abort
            catch (ThreadAbortException) { }

            // Finally
            finally
            {
                // Log the end of thread execution
                MasterLogger.Instance.LogInfo("Thread terminated -- " + Thread.CurrentThread.Name);
            }
        }

        /// <summary>
        /// Queues a command for execution (simple override)
        /// </summary>
        public virtual bool QueueCommand(Command command)
        {
            // No conditions, so the command is always queued and this returns true.
            return QueueCommand(command, QueuingConditions.None);
        }

        /// <summary>
        /// Provides a method for queuing up commands for execution, where execuction might be impeded by certain conditions.
        /// Only one option can be specified meaning that the conditions must come out to be true (or some variants) or the
        /// command is disgarded.
        /// </summary>
        /// <param name="command">The command object to queue for execution</param>
        /// <param name="conditions">The conditions that must be satisfied for queuing up the command</param>
        /// <param name="conditionParams">The parameters for condtions that evaluate "true" for conditions other than "QueuingConditions.None"</param>
        /// <returns>Returns "true" if the command is queued, "false" otherwise</returns>
        public bool QueueCommand(Command command, QueuingConditions conditions, params object[] conditionParams)
        {
            // Initialize the queue operation satisfaction test indicator to true
            bool satisfied = true;

            // If "length satisfied" condition (take care to handle parameter problems)
            if ((conditions & QueuingConditions.QueueLengthSatisfied) > 0)
            {
                // With QueueLengthSatisfied the first condition parameter must be a boxed int; a
                // missing or differently typed argument throws here before anything is queued.
                int queueMaxSize = (int)conditionParams[0];
                // The check and the later Add take the lock separately, so concurrent producers
                // can push the count past queueMaxSize.
                lock (mQueueLock)
                {
                    // Example: a maximum of 5 rejects the new command once 5 are waiting; it is
                    // dropped and false is returned.
                    if (mQueue.Count >= queueMaxSize)
                        satisfied = false;
                }
            }

            // If the conditions for queing the item have been satisfied then proceed
            if (satisfied)
            {
                // Add new item to the queue
                lock (mQueueLock)
                {
                    // Set after the Add so the woken thread finds the item; a signal with the item
                    // already consumed only causes an empty pass.
                    mQueue.Add(command);
                }

                // Signal the process to continue
                mProcessReset.Set();
            }

            // Return the satisfaction indicator
            return satisfied;
        }
    }
}
