/*
 * Describes the playlist transport command type and, acting as its own factory, builds a new
 * PlaylistTransportCommand on each request.
 */
using System;
using Renlerix;
using Renlerix.Command;

namespace Renlerix.Playlist
{
	[Serializable]
    public class PlaylistTransportCommandType : ICommandType, ICommandFactory
	{
		#region ICommandType Members

		public string CommandTypeID
		{
			get { return PlaylistTransportCommand.PlaylistTransportCommandID; }
		}

		public ICommandFactory CommandFactory
		{
			// Returns itself, so the type and its factory are one object.
			get { return this; }
		}

		#endregion

		#region ICommandFactory Members

		public ICommand CreateCommand()
		{
			return new PlaylistTransportCommand();
		}

		#endregion
	}
}
