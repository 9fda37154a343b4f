/*
 * Submits a command or fetches its status, without the queue ID that ICommandService requires.
 */
using Renlerix.Command;

namespace Renlerix.Command.Client
{
	public interface ICommandServiceAgent
	{
		CommandStatus SubmitCommand(ICommand theCommand);
		CommandStatus GetCommandStatus(ICommand theCommand);
	}
}
