using System;
using System.Collections;//queue
using System.Threading;//thread and AutoResetEvent
using Renlerix.Logging.ITechLogger;

namespace iSQXClypsPlugin
{
	///<summary>
	///This class implements a queue system that feeds commands to IXClypsTransportTool for communication with the XClyps software.
	///</summary>
	///<remarks>
	///<para>We use a queue so that we can support multiple concurrently 
	///sent commands to the software, as the XClyps connection architecture does not address asynchronous programming 
	///very well.
	///</para>
	///<para>
	///Whenever a command is sent to this class it places it at the end of the queue, 
	///then sets a resetEvent that allows the processing thread to wake up from its wait status, 
	///and resume processing.  Therefore, the thread will continue to process any entries in 
	///the queue until the queue is empty, and the thread will then sleep until 
	///awakened by the next SetCommand call. 
	///</para>
	///<para>The use of resetEvent in Shutdown() ensures that the thread wakes up to terminate</para>
	///<para>
	///The thread simply executes the command call on the XClypsTransport object.
	///</para>
	///</remarks>
	public class XClypsTransportQueue
	{
		#region Class Members
		private const int QueueTimeout = 30000;
		protected System.Threading.AutoResetEvent resetEvent;
		protected Logger mLogger;
		protected Queue mXClypsOrders;
		protected CommandArgs mProcessedCommand;
		protected System.Threading.Thread mWorkerThread;
		protected CommandArgs mArgsList;
		protected volatile bool mThreadIsRunning;
		protected object mIsRunningLock;
		protected IXClypsTransportTool mXClypsTransport;
		#endregion

		#region Constructor
		///<summary>
		///Starts the command processing loop.
		///</summary>
		///<remarks>
		///<para>This constructor starts a background thread that processes queued commands, and then waits until more commands arrive</para>
		///</remarks>
		///<param name="transportTool">The objec that does the work of formally communicating with XClyps</param>
		public XClypsTransportQueue(IXClypsTransportTool transportTool)
		{
			mXClypsTransport = transportTool;
			mLogger = new Logger("ISQXClypsPlugin", "XClypsTransportQueue");
			resetEvent = new AutoResetEvent(false);
			mXClypsOrders = new Queue();
			mThreadIsRunning = true;
			mWorkerThread = new System.Threading.Thread(new ThreadStart(ProcessCommands));
			mWorkerThread.Name = "XClyps Transporter";
			mWorkerThread.IsBackground = true;
			mIsRunningLock = new Object();
			mWorkerThread.Start();
			mProcessedCommand = new CommandArgs("", "", "", 0);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Holding a lock on mProcessedCommand while the worker reassigns it means the lock object
		/// can change between callers.
		/// </summary>
		private bool SameAsLastCommand(CommandArgs mArgsList)
		{
			lock (mProcessedCommand)
			{
				if (mArgsList.Equals(mProcessedCommand))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Stop commands are never treated as duplicates, so repeated Stops are all queued; any
		/// other command equal to one already waiting is dropped.
		/// </summary>
		private bool CommandAlreadyExists(CommandArgs mArgsList)
		{
			foreach (CommandArgs args in mXClypsOrders)
			{
				if (mArgsList.Equals(args) && !IsStopCommand(mArgsList))
				{
					return true;
				}
			}
			return false;
		}

		private bool IsStopCommand(CommandArgs argsList)
		{
			if (argsList.XClypsCommand == "Stop")
			{
				return true;
			}
			return false;
		}

		private void EnqueueCommand(CommandArgs args)
		{
			// The duplicate check and the enqueue share one lock, so two callers cannot both queue
			// the same command.
			lock (mXClypsOrders.SyncRoot)
			{
				if (!CommandAlreadyExists(args))
				{
					mXClypsOrders.Enqueue(args);
					mLogger.LogInfo("Enqueued command with follwoing parameters: " + args.XClypsCommand + ", " + args.ItemID + ", " + args.Channel + " ");
					resetEvent.Set();
				}
			}
		}

		///<summary>
		///Used to enqueue a command to a remote control mechanism.
		///</summary>
		///<remarks>
		///<para>Adds command to the command queue, and alerts thread to awaken and process commands</para>
		///</remarks>
		///<param name="XClypsCommand">The name of the command to play or queue</param>
		///<param name="itemID">The unique ID of the Item to play</param>
		///<param name="fileID">The name of the action to perform</param>
		///<param name="channel">The channel that the action takes place</param>
		public void SetCommand(string XClypsCommand, string itemID, string fileID, int channel)
		{
			CommandArgs newArgs = new CommandArgs(XClypsCommand, itemID, fileID, channel);
			mArgsList = newArgs;
			EnqueueCommand(newArgs);
		}

		/// <summary>
		/// Runs on the worker thread until Shutdown clears mThreadIsRunning; commands are sent
		/// strictly in queue order, one at a time.
		/// </summary>
		private void ProcessCommands()
		{
			int queueCount = 0;
			while (mThreadIsRunning)
			{
				#region Handle Empty Queue
				lock (mXClypsOrders.SyncRoot)
				{
					queueCount = mXClypsOrders.Count;
				}
				if (queueCount == 0)
				{
					// Wait up to QueueTimeout for the RESET event to be SIGNALLED
					if (resetEvent.WaitOne(QueueTimeout, false))
					{
						// Do Nothing
					}
					else
					{//timed out without a signal, check the queue again
						// A timeout only loops back to recheck the queue and the running flag.
						continue;
					}
				}
				else
				{
					// We got something in the queue from EnqueueCommand, so reset the resetEvent
					resetEvent.Reset();
				}
				#endregion
				// Continue processing commands
				if (mThreadIsRunning == false)
				{
					return;
				}
				CommandArgs args, myArgs;
				lock (mXClypsOrders.SyncRoot)
				{
					args = (CommandArgs)mXClypsOrders.Dequeue();
					lock (mProcessedCommand)
					{
						// The processed command is recorded under both locks, and a clone is
						// handed to the transport so later changes to the queued object do not
						// affect the call in progress.
						mProcessedCommand = args;
						myArgs = (CommandArgs)args.Clone();
					}
				}
				mLogger.LogInfo("Sending following command to transport: " + myArgs.XClypsCommand);
				try
				{
				switch (myArgs.XClypsCommand)
				{
					case "ActivateTransition:":
						break;
					case "":
						break;
					case "Take":
						// Commands with an empty item ID are dequeued but never sent.
						if (myArgs.ItemID != "")
						{
							mXClypsTransport.Take(myArgs.ItemID, myArgs.FileID, myArgs.Channel);
						}
						break;
					case "Stop":
						if (myArgs.ItemID != "")
						{
							mXClypsTransport.Stop(myArgs.ItemID, myArgs.FileID, myArgs.Channel);
						}
						break;
					case "Unpause":
						if (myArgs.ItemID != "")
						{
							mXClypsTransport.UnPause(myArgs.ItemID, myArgs.FileID, myArgs.Channel);
						}
						break;
					case "LoadItem":
						if (myArgs.ItemID != "")
						{
							mXClypsTransport.LoadItem(myArgs.ItemID, myArgs.FileID, myArgs.Channel);
						}
						break;
				}
				}
				catch (Exception ex)
				{
					mLogger.LogInfo("Transport command failed: " + myArgs.XClypsCommand + ", " + ex.Message);
				}
			}
		}

		///<summary>
		///Called by clients to terminate this class.
		///</summary>
		///<remarks>
		///<para>Terminiates thread, and sets resetEvent to ensure it gets the message, then aborts the thread</para>
		///</remarks>
		public void Shutdown()
		{
			// The flag is cleared before the event is set so the woken thread sees it and exits;
			// Abort follows in case the thread is blocked inside a transport call.
			mThreadIsRunning = false;
			resetEvent.Set();
			try
			{
				mWorkerThread.Abort();
				mWorkerThread.Join(1000);
			}
			catch
			{
			}
		}
		#endregion
	}
}
