namespace Renlerix.Command.CommandServer
{
	using System;
	using System.Threading;
	using System.Collections;
	using Renlerix;
	using Renlerix.Command.Server;
	using Renlerix.Logging;

	internal delegate void BeginWaitDel();
	
	public abstract class CommandQueue : IManagedObject, ICommandQueue
	{
		#region Members
		private string mID;
		private string mName;
		public Queue mCommands;
		private ICommandType[] mCommandTypes;
		private ManualResetEvent mCommandEvent;
		private ManualResetEvent mStopEvent;
		private ManualResetEvent[] mEvents;
		
		private int mStarted;
		private ILogger mLogger;
		#endregion

		#region Constructors
		public CommandQueue(string id, string name, ICommandType[] commandTypes)
		{
			mID = id;
			mName = name;
			mCommands = Queue.Synchronized(new Queue());
			mCommandTypes = commandTypes;
			mCommandEvent = new ManualResetEvent(false);
			mStopEvent = new ManualResetEvent(false);
			// WaitAny reports the lowest signalled index, so stop is checked before command; the
			// loop also checks Started after every wake.
			mEvents = new ManualResetEvent[]{mStopEvent, mCommandEvent};
			mLogger = Renlerix.Logging.DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("CommandQueue", name);
		}
		#endregion

		#region abstract methods
		/// <summary>
		/// Implement this method to perform the actual ICommand.
		/// </summary>
		/// <param name="theCommand"></param>
		protected abstract void DoCommand(ICommand theCommand);
		#endregion

		#region Interface implementations
		protected ILogger Logger
		{
			get{return mLogger;}
		}

		#region IManagedObject Members

		public void ShuttingDown()
		{
			Stop();
		}
	
		public object ManagedObject
		{
			get{return this;}
		}

		public string MOName
		{
			get { return mName; }
		}

		public bool Create()
		{
			return false;
		}

		public string MOID
		{
			get { return mID; }
		}

		public bool Local
		{
			get{return true;}
		}

		#endregion
		#endregion

		#region Methods
		public virtual ICommandServiceFactory CommandServiceFactory
		{
			get
			{
				ICommandServiceFactory retFactory = CommandService.GetCommandServiceFactory();
				retFactory.CommandQueueID = ID;
				return retFactory;
			}
		}

		/// <summary>
		/// Start the command queue.  Starts a background thread waiting for new items to be submitted
		/// to the queue.
		/// </summary>
		public void Start()
		{
			// Only the caller that changes the flag from 0 to 1 starts a worker, so repeated Start
			// calls are ignored.
			if (System.Threading.Interlocked.Exchange(ref mStarted, 1) != 0)
				return;

			ManagedObjectRepository.Instance.AddManagedObject("CommandService", this);

			// Clears any earlier Stop so the new worker does not exit right away.
			mStopEvent.Reset();

			BeginWaitDel wait = new BeginWaitDel(BeginWait);
			
			// BeginWait runs on a pool thread; AsyncCallbackMethod clears mStarted when it ends
			// for any reason.
			wait.BeginInvoke(new AsyncCallback(AsyncCallbackMethod), wait);
		}

		/// <summary>
		/// Stop this queue.  Should always be called when shutting down an application.
		/// </summary>
		public void Stop()
		{
			// The flag is cleared before the event is set so the woken worker sees Started as
			// false and leaves.
			System.Threading.Interlocked.Exchange(ref mStarted, 0);

			ManagedObjectRepository.Instance.RemoveManagedObject("CommandService", this);
			mStopEvent.Set();
		}

		/// <summary>
		/// Wait for new items to be submitted to the queue
		/// </summary>
		public void BeginWait()
		{
			while (true)
			{
				if (!Started)
					break;

				// The command event is manual-reset and stays set while items remain, so each pass
				// takes one command until the queue is empty.
				ManualResetEvent.WaitAny(mEvents);
				if (!Started)
					break;

				DoCommand();
			}
		}

		/// <summary>
		/// Do the command on the start of the queue
		/// </summary>
		protected void DoCommand()
		{
			ICommand command = null;
			// Shares the lock with SubmitCommand so the Reset on an empty queue cannot undo a Set
			// from a submit that happens at the same moment.
			lock(this)
			{
				if (mCommands.Count > 0 && mCommands.Peek() != null)
				{
					command = mCommands.Dequeue() as ICommand;
				}
				if (mCommands.Count == 0)
				{
					mCommandEvent.Reset();
				}
			}

			if (command != null)
			{
				try
				{
					DoCommand(command);
					// Marked COMPLETED only if DoCommand returned without throwing.
					command.CommandStatus.CommandState = CommandState.COMPLETED;
				}
				catch(Exception theException)
				{
					Logger.LogException(theException);
					command.CommandStatus.CommandState = CommandState.FAILED;
					command.CommandStatus.CommandException = theException;
					command.CommandStatus.Message = theException.Message;
				}
				finally
				{
					// A client that can't be told (gone, or gone before its reply came back) must
					// not end this worker, or no later command runs.
					try
					{
						command.CommandClient.GetClientCommandService().CommandComplete(CommandUtility.CommandServiceDefiner.SystemDefiner, command);
					}
					catch(Exception theException)
					{
						Logger.LogException(theException);
					}
				}
			}
		}

		private void AsyncCallbackMethod(IAsyncResult theResult)
		{
			try
			{
				BeginWaitDel wait = theResult.AsyncState as BeginWaitDel;
				wait.EndInvoke(theResult);
			}
			catch(Exception theException)
			{
				Logger.LogException(theException);
			}
			finally
			{
				// Lets Start run again after the worker ends, whether it was stopped or threw.
				System.Threading.Interlocked.Exchange(ref mStarted, 0);;
			}
		}

		protected bool Started
		{
			// VolatileRead makes the worker thread see the flag written by Stop.
			get{return Thread.VolatileRead(ref mStarted) == 1;}
		}

		/// <summary>
		/// Find a command in the queue based on its ID
		/// </summary>
		/// <param name="ID">ID of the command</param>
		/// <returns>ICommand representing the command which exists in the queue</returns>
		protected ICommand FindCommand(string ID)
		{
			lock(this)
			{
				// Searches only commands still waiting; once a command is dequeued this returns
				// null, and so does GetCommandStatus.
				foreach(ICommand command in mCommands)
				{
					if (command.ID == ID)
						return command;
				}
				return null;
			}
		}

		#endregion

		#region ICommandQueue members
		/// <summary>
		/// Method is called when a command times out.
		/// </summary>
		/// <param name="theCommand"></param>
		public void CommandTimeout(ICommand theCommand)
		{
			//not currently used
		}

		public CommandStatus CancelCommand(ICommand theCommand)
		{
			throw new Exception("Cancel not implemented");
		}

		public CommandStatus GetCommandStatus(ICommand theCommand)
		{
			ICommand command = FindCommand(theCommand.ID);
			if (command != null)
				return command.CommandStatus;
			else
				return null;
		}

		/// <summary>
		/// The unique ID of this queue
		/// </summary>
		public string ID
		{
			get
			{
				return mID;
			}
		}

		/// <summary>
		/// Array of CommandTypes this queue accepts
		/// </summary>
		public ICommandType[] QueueCommandType
		{
			get{return mCommandTypes;}
		}

		/// <summary>
		/// Submit a command to the Queue.  Once the command is submitted the CommandState is changed to SUBMITED if the command
		/// is valid.</summary>
		/// <param name="theCommand">ICommand to submit which should be an ICommand of a type supported by this queue</param>
		/// <returns>Status of the command.</returns>
		public CommandStatus SubmitCommand(ICommand theCommand, IClientCommandServiceFactory theClient)
		{
			lock(this)
			{
				((Renlerix.Communications.IPingable)theClient).Ping();
				theCommand.CommandStatus.CommandState = CommandState.SUBMITTED;
				theCommand.CommandClient = theClient;
				mCommands.Enqueue(theCommand);
			
				// Set after the enqueue and under the same lock, so the worker cannot reset the
				// event before it sees this command.
				mCommandEvent.Set();

				return theCommand.CommandStatus;
			}
		}
		#endregion
	}
}
