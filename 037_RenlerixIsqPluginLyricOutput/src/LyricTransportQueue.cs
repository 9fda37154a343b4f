using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using LyricLib;

using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Time;
using Renlerix.Isq.Utilities.Macros;

using Renlerix.Playlist;
using Renlerix.Playlist.UI;
using Renlerix.Isq.EventManagement;
using Renlerix.Isq.Config;
using Renlerix.Isq.Data;
using Renlerix.Isq.Data.OptionsPlugin;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    /// <summary>
    /// Accepts commands from any thread and runs them one at a time, in arrival order, on a single
    /// background worker that calls the transport tool.
    /// </summary>
    public class LyricTransportQueue
    {
        private const int QueueTimeout = 30 * 1000;    // 00:00:30    Tick-wait timeout

        /// <summary>
        /// Commands beyond this many pending entries are dropped silently, not blocked or reported.
        /// </summary>
        private const int QueueSize = 8;              // How many graphics controls can we handle

        // Marks a channel as "unassigned"
        private const int Unassigned = -8888888;

        // For closing JOIN on worker thread shutdown
        private const int WorkThreadJoinPeriod = 1000;
        #region Local Class --- CommandQueue
        /// <summary>
        /// Set on every enqueue and on shutdown; the worker waits on it only while the queue is
        /// empty.
        /// </summary>
        protected AutoResetEvent mResetEvent;        // Ignal thread when there are commands to process

        protected Queue mLyricOrders;                       // Commands (qued and still executing)

        /// <summary>
        /// The command the worker most recently dequeued. It is swapped out under its own lock, so
        /// lock(mProcessedCommand) may lock a different object on each call.
        /// </summary>
        protected CommandArgs mProcessedCommand;

        private Thread mWorkerThread;                // Worker thread to process lyric commands
        /// <summary>
        /// Shared by all SetCommand overloads with no lock, so it only holds whichever call wrote
        /// last; each queued entry keeps its own reference.
        /// </summary>
        private CommandArgs mArgsList;                // Work thread's command argument list (don't allocate)
        private volatile bool mThreadIsRunning;             // As an exit condition for our loop

        protected object mIsRunningLock;
        #endregion Local Class --- CommandQueue

        private ILyricTransportTool mLyricTransport;

        //**********************************************************************
        // Creates the transport queue and starts the internal worker thread
        //**********************************************************************
        public LyricTransportQueue(ILyricTransportTool transportTool)
        {
            mLyricTransport = transportTool;

            // Created before the thread starts so the worker never sees a null event.
            mResetEvent = new AutoResetEvent(false);
            mLyricOrders = new Queue();

            mWorkerThread = new Thread(ProcessCommands);
            mWorkerThread.Name = "Lyric Transporter";
            mWorkerThread.IsBackground = true;
            mThreadIsRunning = true;

            // Assigned after the worker is already running; the worker does not read it.
            mIsRunningLock = new object();
            mWorkerThread.Start();

            // Assigned after Start, so a command dequeued very early may be overwritten by this
            // blank entry.
            mProcessedCommand = new CommandArgs("", "", 0, "", -1);
        }

        //**********************************************************************
        // Create Queued Event Command
        //**********************************************************************
        private void QueueCommand(CommandArgs args)
        {
            lock (mLyricOrders.SyncRoot)
            {
                // Identical commands (by Equals) that are still waiting are not queued twice, and
                // anything past QueueSize is discarded.
                if ((!CommandAlreadyExists(args)) && (mLyricOrders.Count < QueueSize))
                {
                    mLyricOrders.Enqueue(args);
                    // Wakes the worker while still holding the queue lock, so the enqueue is
                    // visible to it before it re-checks the count.
                    mResetEvent.Set();
                }
            }

        }// End of QueueCommand()

        //**********************************************************************
        // Creates ands Queues the command args through our method call.
        //**********************************************************************
        public void SetCommand(String LyricCommands, String theItem, int pauseCount, string file, int Channel)
        {
            CommandArgs newArgs = new CommandArgs(LyricCommands, theItem, pauseCount, file, Channel);
            mArgsList = newArgs;
            QueueCommand(newArgs);

        }// End of SetCommand()

        //***************************************************************************
        // Creates ands Queues the command args through our method call. With in TransitionName
        //***************************************************************************
        public void SetCommand(String LyricCommands, String theItem, int pauseCount, string file, int Channel, string theTransitionNameVal)
        {

            CommandArgs newArgs = new CommandArgs(LyricCommands, theItem, pauseCount, file, Channel, theTransitionNameVal);
            mArgsList = newArgs;
            QueueCommand(newArgs);

        }// End of SetCommand()

        //***************************************************************************
        // Creates ands Queues the command args through our method call with transition.
        //***************************************************************************
        public void SetCommand(String LyricCommands, String theItem, int pauseCount, string file, int Channel,
            String inTransition, String outTransition, int inSpeed, int outSpeed)
        {
            CommandArgs newArgs = new CommandArgs(LyricCommands, theItem, pauseCount, file, Channel, inTransition, outTransition, inSpeed, outSpeed);
            mArgsList = newArgs;
            QueueCommand(newArgs);

        }// End of SetCommand() with transition.

        //**********************************************************************
        // Determines if the command args were sent in as the last command.  
        // If not, we then set the lastCommand.
        //**********************************************************************
        private bool SameAsLastCommand(CommandArgs mArgsList)
        {
            // Unpause, ActivateTransition and ForceLoadItem are never treated as repeats, even
            // when equal to the last processed command.
            lock (mProcessedCommand)
            {
                if (mArgsList.Equals(mProcessedCommand))
                {
                    if ((mArgsList.LyricCommand != "Unpause") &&
                        (mArgsList.LyricCommand != "ActivateTransition") &&
                        (mArgsList.LyricCommand != "ForceLoadItem"))
                    {
                        return true;
                    }
                }
            }

            // This is where we give loadItem command some Oredr....LoadItem
            if (mArgsList.LyricCommand == "ForceLoadItem")
            {
                // This rewrites the caller's object, so a ForceLoadItem checked here runs as a
                // plain LoadItem.
                mArgsList.LyricCommand = "LoadItem";
            }

            return false;

        }// End of SameAsLastCommand()

        //**********************************************************************
        // Determines if the command args exist in the list already
        //**********************************************************************
        private bool CommandAlreadyExists(CommandArgs mArgsList)
        {

            // Check to see if the item exists within our current queue list
            foreach (CommandArgs tmpArgsKey in mLyricOrders)
            {
                if (mArgsList.Equals(tmpArgsKey))
                    return true;
            }

            return false;

        }// End of CommandAlreadyExists()

        //**********************************************************************
        // Worker thread loop that processes the queued lyric commands
        //**********************************************************************
        private void ProcessCommands()
        {
            int queueCount = 0;

            // Cleared by Shutdown; it is re-checked after each wait so a shutdown signal is not
            // taken as a command.
            while (mThreadIsRunning)
            {
                lock (mLyricOrders.SyncRoot)
                {
                    queueCount = mLyricOrders.Count;
                }
                if (queueCount == 0)
                {
                    // Returns false after QueueTimeout (30 s) with nothing signalled; the loop
                    // then checks the count and running flag again.
                    if (mResetEvent.WaitOne(QueueTimeout, false))
                    {
                        // Re-set the event since we'll be handling a queued command in a moment.
                        mResetEvent.Reset();
                    }
                    else
                    {
                        // Timed out, and no commands, so go back and wait again.
                        continue;
                    }
                }

                if (false == mThreadIsRunning)
                {
                    // Did we shut down while we were in the WaitOne?
                    return;
                }

                // This is the current command...
                //
                CommandArgs args;

                // Lets lock the queue list so that we do not add or remove items at the same time.
                //
                lock (mLyricOrders.SyncRoot)
                {
                    // The event stays set after a command that was taken without waiting, so the
                    // wait can return with the queue empty: go back and wait then. A null or
                    // non-CommandArgs entry is skipped.
                    if (mLyricOrders.Count == 0)
                        continue;
                    args = mLyricOrders.Dequeue() as CommandArgs;

                    if (args == null)
                        continue;

                    lock (mProcessedCommand)
                    {
                        mProcessedCommand = args;
                        // The worker acts on a clone, so changing names or effects below leaves
                        // the recorded mProcessedCommand untouched.
                        args = (CommandArgs)args.Clone();
                    }
                }

                // Command names are case-sensitive literals; an unknown name is consumed without
                // doing anything.
                try
                {
                switch (args.LyricCommand)
                {
                    case "Take":
                    case "EffectTake":
                        if (args.theItem != "")
                        {
                            mLyricTransport.Take(args.theItem, args.Channel);
                        }
                        break;

                    case "Stop":
                        if (args.theItem != "")
                        {
                            mLyricTransport.Stop(args.theItem, args.Channel);
                        }
                        break;

                    case "Unpause":
                        if (args.theItem != "")
                        {
                            mLyricTransport.Unpause(args.theItem, args.Channel);
                        }
                        break;

                    case "UnpauseAll":
                        mLyricTransport.UnpauseAll(args.Channel);
                        break;

                    case "LoadItem":
                    case "ForceLoadItem":
                        // Unassigned (-8888888) is a channel that was never resolved; loading into
                        // it is skipped.
                        if ((args.theItem != "") && (args.Channel != Unassigned) && (args.file != ""))
                        {
                            mLyricTransport.LoadItem(args.Channel, args.file, args.theItem);
                        }
                        break;

                    // Handled the same way as LoadItem.
                    case "LoadItemNumber":
                        if ((args.theItem != "") && (args.Channel != Unassigned) && (args.file != ""))
                        {
                            mLyricTransport.LoadItem(args.Channel, args.file, args.theItem);
                        }
                        break;

                    case "EffectLoad":
                    case "LoadItemEffect":
                        // Both effect names must be non-empty and both durations non-zero,
                        // otherwise the load is skipped entirely.
                        if ((args.theItem != "") && (args.inEffectName != "") && (args.outEffectName != "") &&
                            (args.inDuration != 0) && (args.outDuration != 0))
                        {
                            // Update to the new effect names
                            EffectMapping mappedEffect = ISQLyricPlugin.sEffectMap.GetMappingForAlias(args.inEffectName);

                            // Keep the code from breaking on servers for which the mapping hasn't been updated
                            string inDir = "N/A";
                            string outDir = "N/A";
                            // With no mapping for the in-effect alias, the names are sent
                            // unchanged and the directions stay "N/A".
                            if (mappedEffect != null)
                            {
                                args.inEffectName = mappedEffect.EffectIn;
                                args.outEffectName = mappedEffect.EffectOut;
                                inDir = mappedEffect.InDirection;
                                outDir = mappedEffect.OutDirection;
                            }

                            mLyricTransport.LoadItem(args.Channel, args.file, args.theItem, args.inEffectName,
                                args.outEffectName, args.inDuration, args.outDuration, inDir, outDir);
                        }
                        break;
                    case "ActivateTransition":
                        mLyricTransport.ActivateTransition(args.Channel, args.theItem, args.TransitionName);
                        break;

                    case "SpecificStop":
                        mLyricTransport.SpecificStop(args.theItem, args.Channel);
                        break;
                    case "ExecuteMacro":
                        {
                            string itemID = args.theItem;
                            // The inner break stops at the first match within a group only;
                            // another group holding the same ID runs its macro too.
                            foreach (MacroGroup group in PluginConfiguration.Instance.Macros_GroupList)
                            {
                                foreach (Macro macro in group)
                                {
                                    if (macro.ID.Equals(itemID))
                                    {
                                        mLyricTransport.ExecuteMacro(macro, args.Channel);
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                }
                }
                catch (Exception ex)
                {
                    // A failed command is logged and the worker goes on to the next one.
                    MasterLogger.Instance.LogWarning("Transport command failed: " + args.LyricCommand + ", " + ex.Message);
                }
            }
        }

        // Handle the cleanup needed for shutting down the plugin
        public virtual void Shutdown()
        {
            // Cleared before signalling so that a worker woken by the Set exits rather than
            // dequeuing.
            mThreadIsRunning = false;

            // Send out the final signal so that the thread will get out of WaitOne
            mResetEvent.Set();

            // Clean up threads...

            // First, brute force (theoretically) breaks out of the wait
            try
            {
                // Thread.Abort can throw on this thread; any exception from Abort or Join is
                // swallowed so Shutdown always returns.
                mWorkerThread.Abort();

                // We are quitting. Give the worker thread some time to clean up (join)...
                // Safety net #1
                mWorkerThread.Join(WorkThreadJoinPeriod);
            }
            catch
            {
            }
        }
    }
}
