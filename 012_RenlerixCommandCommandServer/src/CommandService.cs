namespace Renlerix.Command.CommandServer
{
	using System;
	using System.Collections;
	using Renlerix;
	using Renlerix.Command.Server;
	using Renlerix.Communications;
	using Renlerix.Communications.Services;
	using Renlerix.Communications.Remoting;
	using Renlerix.Utility.Heartbeat;
	using Renlerix.Utility.Heartbeat.HeartbeatService;

	public class CommandService : MarshalByRefObject, ICommandService, IService, IPingable
	{
		#region members
		protected string mListName;
		protected string mClientServiceAgentListName;
		#endregion

		#region constructor
		/// <summary>
		/// "CommandService" must match the list name CommandQueue.Start registers under, or
		/// GetQueue finds no queue.
		/// </summary>
		protected CommandService():this("CommandService")
		{
		}
	
		private CommandService(string listName)
		{
			mListName = listName;
		}
		#endregion

		#region ICommandServer members
		public CommandStatus SubmitCommand(string commandQueueID, ICommand theCommand, IClientCommandServiceFactory theFactory)
		{
			// An unknown queue ID yields a QueueNotFound status instead of throwing.
			ICommandQueue queue = GetQueue(commandQueueID);
			if (queue == null)
				return CommandStatus.QueueNotFound(theCommand);
			else
				return queue.SubmitCommand(theCommand, theFactory);
		}

		/// <summary>
		/// Records a heartbeat from the client with the given ID in every client collection that knows it.
		/// </summary>
		/// <param name="clientID">ID of the client sending the heartbeat</param>
		public void Heartbeat(string clientID)
		{
			// A client known to several collections is refreshed in each; an unknown ID does
			// nothing.
			foreach (ClientCommandServiceAgentCollection collection in GetClientCollection())
			{
				IClientCommandServiceAgent agent = collection.Get(clientID);
				if (agent != null)
					agent.Heartbeat();
			}
		}

		/// <summary>
		/// Gets the status of a command for clients that poll the server for its current status instead
		/// of maintaining a callback association
		/// </summary>
		/// <param name="theCommand"></param>
		/// <returns></returns>
		public CommandStatus GetCommandStatus(string commandQueueID, ICommand theCommand)
		{
			ICommandQueue queue = GetQueue(commandQueueID);
			if (queue == null)
				return CommandStatus.QueueNotFound(theCommand);
			else
				return queue.GetCommandStatus(theCommand);
		}
		#endregion

		#region IService members
		public IHeartbeatServiceFactory HeartbeatServiceFactory
		{
			get
			{
				// A new factory is created on every read.
				return new HeartbeatServiceFactory();
			}
		}

		public IServiceDefiner ServiceDefiner
		{
			get { return CommandUtility.CommandServiceDefiner; }
		}
		#endregion

		#region IPingable members
		/// <summary>
		/// The body is empty; a call that returns shows the service can be reached.
		/// </summary>
		public void Ping()
		{
		}
		#endregion

		#region Remoting related
		/// <summary>
		/// Exposes this CommandService to remoting
		/// </summary>
		/// <param name="theServer">Remoting server on which to expose this Service</param>
		public static void ExposeToRemoting(BaseRemotingServer theServer)
		{
			// Clients obtain CommandService through a CommandServerFactory whose queue ID starts
			// unset.
			theServer.ExposeService(typeof(CommandService), new CommandServerFactory());
			// The heartbeat service that HeartbeatServiceFactory points clients at.
			HeartbeatService.RegisterAsSingleCall();
		}

		/// <summary>
		/// Get a CommandServiceFactory which can be used to create a CommandService implementation instance
		/// </summary>
		/// <returns>Returns a CommandService implementation instance built from the configuration found in the returned
		/// factory.</returns>
		public static ICommandServiceFactory GetCommandServiceFactory()
		{
			// Returns null when the registered factory is not an ICommandServiceFactory.
			return ServiceManagerMO.Instance.GetServiceFactory(CommandUtility.CommandServiceDefiner) as ICommandServiceFactory;
		}

		#endregion

		protected ICommandQueue GetQueue(string commandQueueID)
		{
			return ManagedObjectRepository.Instance.GetManagedObjectByID(mListName, commandQueueID) as ICommandQueue;
		}

		protected ICollection GetClientCollection()
		{
			// Uses the same list name that agent collections are registered under.
			return ManagedObjectRepository.Instance.GetManagedObjectList(ClientCommandServiceAgentCollection.ListName);
		}
	}
}
