using Renlerix.Communications.Services;

namespace Renlerix.Command.Server
{
	/// <summary>
	/// Interface providing access to a command queue process that processes commands in multiple threads as defined in the commands system.
	/// </summary>
	public interface ICommandQueue
	{
		/// <summary>
		/// Gets the unique ID that identifies this command queue.
		/// </summary>
		string ID{get;}

		/// <summary>
		/// Gets the command type objects that define the command types that this command queue processes and how to create new command objects
		/// for those types and where those command types can be sent.
		/// </summary>
		ICommandType[] QueueCommandType{get;}

		/// <summary>
		/// Gets the command factories that provide command types that this command system will accept.
		/// </summary>
		ICommandServiceFactory CommandServiceFactory{get;}

		/// <summary>
		/// Submits a command for processing by this command queue.
		/// </summary>
		/// <param name="theCommand">The command which will be processed</param>
		/// <param name="theClient">The client command service where notification arrives after the command is completed</param>
		/// <returns>The command status after submittal of the command</returns>
		CommandStatus SubmitCommand(ICommand theCommand, IClientCommandServiceFactory theClient);

		/// <summary>
		/// Gets the command status of a command that was previously submitted to the command queue.
		/// </summary>
		/// <param name="theCommand">The command within the command queue that will be checked for</param>
		/// <returns>The command status of a given command</returns>
		CommandStatus GetCommandStatus(ICommand theCommand);

		/// <summary>
		/// Cancels a command that was previously submitted to the command queue.
		/// </summary>
		/// <param name="theCommand">The command that will be cancelled</param>
		/// <returns>The status of the command cancellation</returns>
		CommandStatus CancelCommand(ICommand theCommand);

		/// <summary>
		/// Tells the command queue process that the command has timed out and should be removed from processing.
		/// </summary>
		/// <param name="theCommand">The command that will be timed out</param>
		void CommandTimeout(ICommand theCommand);

		/// <summary>
		/// Starts up the command queue processing.
		/// </summary>
		void Start();

		/// <summary>
		/// Asks the command queue process to give up after all currently running commands have completed.
		/// </summary>
		void Stop();
	}
}
