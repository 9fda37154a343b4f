using System;
using System.Runtime.Serialization;
using Renlerix.Utility.Heartbeat;

namespace Renlerix.Command
{
	/// <summary>
	/// Interface for all commands that are submitted to the command queue.
	/// </summary>
	public interface ICommand : ISerializable
	{
		/// <summary>
		/// The unique ID of the command. This is also used as the lease name for the command.
		/// </summary>
		string ID{get;}

		/// <summary>
		/// Object containing the heartbeat name for the command
		/// </summary>
		IHeartbeatSenderInfo HeartbeatSenderInfo{get; set;}

		/// <summary>
		/// The status of the command. This value provides detailed feedback on the state of the command as it is submitted,
		/// processed and completed by the command service.
		/// </summary>
		CommandStatus CommandStatus{get;}

		/// <summary>
		/// The time the command was submitted.
		/// </summary>
		DateTime TimeSubmitted{get; set;}

		/// <summary>
		/// The time the command was completed.
		/// </summary>
		DateTime TimeCompleted{get; set;}

		/// <summary>
		/// Unqiue ID that identifies which command system handles this command.
		/// </summary>
		string CommandTypeID {get;}

		/// <summary>
		/// Gets/sets the client command service factory target used to receive notification when the command completes.
		/// </summary>
		IClientCommandServiceFactory CommandClient{get; set;}
	}
}
