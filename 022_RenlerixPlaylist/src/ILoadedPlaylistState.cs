/*
 * Gives read access to a loaded playlist's command ID, command factory, playlist and version, plus
 * its settable operation state.
 */
using Renlerix.Utility.Options;
using Renlerix.Options;
using Renlerix.Command;

namespace Renlerix.Playlist
{
	public interface ILoadedPlaylistState
	{
		IOperationState CurrentOperationState { get; set; }
		string PlaylistCommandID { get; }
		ICommandServiceFactory CommandFactory { get; }
		IPlaylist Playlist { get; }
		int PlaylistVersion { get; }
	}
}
