using Renlerix.Communications;
using Renlerix.Communications.Services;
using Renlerix.Utility.Heartbeat;

namespace Renlerix.Command
{
	/// <summary>
	/// Interface for the command queue service that submits commands and returns status.
	/// This is the only interface that clients will have access to when submitting a command.
	/// </summary>
	public interface ICommandService : IService, IPingable
	{
		/// <summary>
		/// Submits the given command to the command queue for the ID given.
		/// </summary>
		/// <param name="commandQueueID">The unique ID of the command queue that provides a specific instance of a command queue process</param>
		/// <param name="theCommand">The command that will be processed by the command queue</param>
		/// <param name="theFactory">The client command service factory that provides synchronous updates of command submittal and completion</param>
		/// <returns>The status of the command submittal</returns>
		CommandStatus SubmitCommand(string commandQueueID, ICommand theCommand, IClientCommandServiceFactory theFactory);

		/// <summary>
		/// Retrieves the current command status given the command queue ID and submitted command object.
		/// </summary>
		/// <param name="commandQueueID">The unique ID of the command queue that provides a specific instance of a command queue process</param>
		/// <param name="theCommand">The command that was submitted to the command queue</param>
		/// <returns>The status of the command's progression through the command queue</returns>
		CommandStatus GetCommandStatus(string commandQueueID, ICommand theCommand);

		/// <summary>
		/// The heartbeat factory that will be used to determine when commands which have not completed should be
		/// timed out of their command system.
		/// </summary>
		IHeartbeatServiceFactory HeartbeatServiceFactory{get;}
	}
}
