/*
 * Exposes a client's service definer and accepts command registration, completion notices and
 * heartbeats.
 */
using Renlerix.Communications.Services;

namespace Renlerix.Command.Server
{
	public interface IClientCommandServiceAgent
	{
		IServiceDefiner ClientCommandServiceDefiner{get;}

		void CommandComplete(ICommand theCommand);

		void Heartbeat();

		void RegisterCommand(ICommand theCommand);
	}
}
