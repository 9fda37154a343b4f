using Renlerix.Communications;
using Renlerix.Communications.Services;

namespace Renlerix.Command
{
	/// <summary>
	/// Interface for the client side of the command architecture that accepts command status updates from the server and notifies the client of
	/// command completion.
	/// </summary>
	public interface IClientCommandService : IService, IPingable
	{
		/// <summary>
		/// Submits a command that has completed to the service and informs the service that it is completed and that the
		/// service that submitted the command is on the system provided.
		/// </summary>
		/// <param name="theSystemCompletedOn">The system on which the command was completed</param>
		/// <param name="theCommand">The command that was completed</param>
		void CommandComplete(ISystemDefiner theSystemCompletedOn, ICommand theCommand);
	}
}
