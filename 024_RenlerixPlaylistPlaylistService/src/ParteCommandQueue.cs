/*
 * A command queue that accepts only playlist transport commands and turns each one into an event
 * carrying the playlist id and the command's payload. The base class is given one
 * PlaylistTransportCommandType. CommandServiceFactory fetches the service manager's factory and
 * sets this queue's ID on it at every read. DoCommand logs an error for other command types,
 * dispatches take, stop, direction, loop and unpause by CommandID, and logs a warning for any
 * other id. An event with no subscribers is skipped.
 */
namespace Renlerix.Playlist.PlaylistService
{
	using System;
	using Renlerix.Playlist.Status.Managers;
	using Renlerix.Command;
	using Renlerix.Command.CommandServer;
	using Renlerix.Communications.Services;
	using Renlerix.Status;
	using Renlerix.Isq.Utilities.Logging;
	using Renlerix;
	using System.Runtime.CompilerServices;
	using Renlerix.Target;
	using Renlerix.Utility.Options;

	public class ParteCommandQueue : CommandQueue
	{
		public ParteCommandQueue(string id, string name)
			: base(id, name, new[] { new PlaylistTransportCommandType() }) { }


		public event Action<string, OperationDirection> DirectionChangeRequested;
		public event Action<string, bool> LoopToggleRequested;
		public event Action<string, IPlaylistItem> ReleasePauseRequested;
		public event Action<string, string> StopRequested;
		public event Action<string, string> TakeRequested;


		public override ICommandServiceFactory CommandServiceFactory
		{
			get
			{
				ICommandServiceFactory retFactory = ServiceManagerMO.Instance.GetServiceFactory(CommandUtility.CommandServiceDefiner) as ICommandServiceFactory;
				retFactory.CommandQueueID = ID;
				return retFactory;
			}
		}


		protected override void DoCommand(ICommand command)
		{
			if (!(command is PlaylistTransportCommand)) {
				MasterLogger.Instance.LogError("Incoming command in the ParteCommandQueue is not of the right type.");
				return;
			}

			PlaylistTransportCommand PTC = (PlaylistTransportCommand)command;

			MasterLogger.Instance.LogInfo("TEST >> Processing command " + command);

			switch (PTC.CommandID) {
				case PlaylistTransportCommand.TakeCommand:
					// Handlers run synchronously on the thread executing DoCommand, so a slow
					// subscriber delays the next queued command.
					if (TakeRequested != null)
						TakeRequested(PTC.PlaylistId, PTC.CurrentItemID);
					break;
				case PlaylistTransportCommand.StopCommand:
					if (StopRequested != null)
						StopRequested(PTC.PlaylistId, PTC.CurrentItemID);
					break;
				case PlaylistTransportCommand.OperationDirectionCommand:
					if (DirectionChangeRequested != null)
						DirectionChangeRequested(PTC.PlaylistId, PTC.Direction);
					break;
				case PlaylistTransportCommand.LoopEnabledCommand:
					if (LoopToggleRequested != null)
						LoopToggleRequested(PTC.PlaylistId, PTC.LoopEnabled);
					break;
				case PlaylistTransportCommand.UnpauseCommand:
					if (ReleasePauseRequested != null)
						ReleasePauseRequested(PTC.PlaylistId, (IPlaylistItem)PTC.UnpauseCount[0]);
					break;
				default:
					MasterLogger.Instance.LogWarning("Command not supported.");
					break;
			}
		}
	}
}
