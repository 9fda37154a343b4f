/*
 * Builds a serializable remoting factory for ICommandService that also carries the ID of a command
 * queue. The ID survives serialization alongside the base factory's own state, so whoever receives
 * the factory knows which queue to target.
 */
namespace Renlerix.Command.CommandServer
{
	using System;
	using System.Runtime.Remoting;
	using System.Runtime.Serialization;
	using Renlerix.Communications;
	using Renlerix;
	using Renlerix.Communications.Services;
	using Renlerix.Command.Server;
	using Renlerix.Utility.Heartbeat;
	using Renlerix.Communications.Remoting;

	/// <summary>
	/// CommandService factory which provides access to the CommandService itself, and provides a heartbeat service 
	/// to allow the client to send heartbeats to the service.
	/// </summary>
	[Serializable]
	public class CommandServerFactory : RemotingServiceFactory, ICommandServiceFactory, IServiceFactory, ISerializable
	{
		#region Constants
		public const string DefaultCommandServiceName = "CommandService.rem";
		private const string CommandQueueIDName = "queueid";
		#endregion

		#region Members
		private string mCommandQueueID;
		#endregion
	
		#region Constructors
		/// <summary>
		/// Binds the factory to the ICommandService interface and the command service definer.
		/// </summary>
		public CommandServerFactory()
			:base(typeof(ICommandService), CommandUtility.CommandServiceDefiner)
		{
		}

		/// <summary>
		/// Reads back the queue ID that GetObjectData stored. Both must use the same key,
		/// "queueid".
		/// </summary>
		protected CommandServerFactory(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
			CommandQueueID = info.GetString(CommandQueueIDName);
		}
		#endregion
		#region Implemented Methods
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(CommandQueueIDName, CommandQueueID);
		}
		#endregion

		#region ICommandServiceFactory Members

		/// <summary>
		/// The as-cast gives null if the service obtained is not an ICommandService.
		/// </summary>
		public ICommandService GetCommandService()
		{
			return GetService() as ICommandService;
		}

		public string CommandQueueID
		{
			get { return mCommandQueueID; }
			set { mCommandQueueID = value; }
		}
		#endregion
	}
}
