/*
 * Keeps, for each client system ID, one agent that records the client's last heartbeat and the
 * commands registered for it. The collection maps the ID from the client's service definer to its
 * agent. Each agent holds a command until CommandComplete notifies the client and drops it.
 * CheckTimeout hands back the still-pending commands once the heartbeat has been silent longer
 * than the timeout, and Heartbeat restarts that window.
 */
namespace Renlerix.Command.CommandServer
{
	using System;
	using System.Collections;
	using Renlerix;
	using Renlerix.Command.Server;
	
	/// <summary>
	/// Registry of client agents, keyed by SystemDefiner.ID, exposed as a local managed object
	/// whose name and ID are new GUIDs per instance.
	/// </summary>
	public class ClientCommandServiceAgentCollection : IManagedObject
	{
		public const string ListName = "ClientCommandServiceCollection";

		const int TimerInterval = 200;

		Hashtable mClientServiceAgents = null;
		Renlerix.Time.ThreadTimer mTimer = null;

		string mName = null;
		string mID = null;

		protected ClientCommandServiceAgentCollection()
		{
			mClientServiceAgents = Hashtable.Synchronized(new Hashtable());
			mTimer = new Renlerix.Time.ThreadTimer();
			mName = Guid.NewGuid().ToString();
			mID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Adding an ID that is already present keeps the agent stored first and returns that one.
		/// Callers should use the returned agent, not the one they passed in. The check, add and
		/// read all run under SyncRoot so that two racing adds resolve to one agent.
		/// </summary>
		public IClientCommandServiceAgent AddClient(IClientCommandServiceAgent theClient)
		{
			IClientCommandServiceAgent retClient = null;
			lock (mClientServiceAgents.SyncRoot)
			{
				if (!mClientServiceAgents.Contains(theClient.ClientCommandServiceDefiner.SystemDefiner.ID))
				{
					mClientServiceAgents.Add(theClient.ClientCommandServiceDefiner.SystemDefiner.ID, theClient);
				}
				retClient = mClientServiceAgents[theClient.ClientCommandServiceDefiner.SystemDefiner.ID] as IClientCommandServiceAgent;
			}
			return retClient;
		}

		public void RemoveClient(IClientCommandServiceAgent theClient)
		{
			lock (mClientServiceAgents.SyncRoot)
			{
				mClientServiceAgents.Remove(theClient.ClientCommandServiceDefiner.SystemDefiner.ID);
			}
		}

		public IClientCommandServiceAgent Get(string systemID)
		{
			if (mClientServiceAgents.Contains(systemID))
				return mClientServiceAgents[systemID] as IClientCommandServiceAgent;
			else
				return null;
		}

		#region IManagedObject Members

		public string MOName
		{
			get { return mName; }
		}

		public string MOID
		{
			get { return mID; }
		}

		public bool Local
		{
			get { return true; }
		}

		public object ManagedObject
		{
			get { return this; }
		}

		public bool Create()
		{
			return false;
		}

		public void ShuttingDown()
		{
		}

		#endregion
	}

	/// <summary>
	/// Server-side agent for one client: tracks pending commands by ID and the time of the last
	/// heartbeat.
	/// </summary>
	public class ClientCommandServiceAgent : IClientCommandServiceAgent
	{
		/// <summary>
		/// 1800000 ms is 30 minutes.
		/// </summary>
		protected const int DefaultTimeOut = 1800000;
		protected Renlerix.Logging.ILogger mLogger;

		protected int mTimeout;
		protected DateTime mLastHeartbeat;
		protected Hashtable mCommands;
		protected IClientCommandServiceFactory mFactory;

		public ClientCommandServiceAgent(IClientCommandServiceFactory theFactory, ICommandQueue mQueue)
		{
			mFactory = theFactory;
			mLastHeartbeat = DateTime.Now;
			mCommands = Hashtable.Synchronized(new Hashtable());
			mLogger = Renlerix.Logging.DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("CommandServer", "ClientCommandServiceAgent");
			mTimeout = ClientCommandServiceAgent.DefaultTimeOut;
		}

		#region IClientCommandServiceAgent Members

		public IServiceDefiner ClientCommandServiceDefiner
		{
			get { return mFactory.ServiceDefiner; }
		}

		public void Heartbeat()
		{
			mLastHeartbeat = DateTime.Now;
		}

		public void RegisterCommand(ICommand theCommand)
		{
			// Hashtable.Add throws if a command with the same ID is already registered.
			mCommands.Add(theCommand.ID, theCommand);
		}

		/// <summary>
		/// The command is removed in finally, so it leaves the pending set even when notifying the
		/// client throws. That exception is only logged.
		/// </summary>
		public void CommandComplete(ICommand theCommand)
		{
			try
			{
				mFactory.GetClientCommandService().CommandComplete(CommandUtility.CommandServiceDefiner.SystemDefiner, theCommand);
			}
			catch(Exception theException)
			{
				mLogger.LogException(theException);
			}
			finally
			{
				mCommands.Remove(theCommand.ID);
			}
		}

		/// <summary>
		/// Returns the pending commands when more than mTimeout ms have passed since the last
		/// heartbeat, otherwise null. For example, 31 minutes without a heartbeat exceeds the
		/// 30-minute default and returns the pending commands.
		/// </summary>
		public ICollection CheckTimeout()
		{
			if ((DateTime.Now - mLastHeartbeat).TotalMilliseconds > mTimeout)
			{
				return mCommands.Values;
			}
			return null;
		}
		#endregion
	}

}
