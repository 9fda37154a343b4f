/*
 * Groups the playlists loaded on one playout channel and forwards transport commands to a playout
 * service. Take first moves activity to the named playlist, deactivating each currently active one
 * before activating it, and then takes the item. Stop and release-pause pass straight through, and
 * the channel counts as active when any loaded playlist is.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
	using System.Collections.Generic;
	using System.Linq;

	public class PlayoutChannel
	{
		private readonly IEnumerable<ILoadedPlaylist> loadedPlaylists;


		public PlayoutChannel(IEnumerable<ILoadedPlaylist> loadedPlaylists)
		{
			this.loadedPlaylists = loadedPlaylists;
		}


		public bool IsActive
		{
			get { return loadedPlaylists.Any(x => x.IsActive); }
		}


		public void ReleasePause(IPlayoutService playoutService, IPlaylistItem playlistItem)
		{
			playoutService.ReleasePause(playlistItem);
		}


		public void Stop(IPlayoutService playoutService, string playlistItemId)
		{
			playoutService.Stop(playlistItemId);
		}


		public void Take(IPlayoutService playoutService, string playlistId, string playlistItemId)
		{
			ActivatePlaylist(playlistId);
			playoutService.Take(playlistItemId);
		}


		private void ActivatePlaylist(string playlistId)
		{
			var loadedPlaylist = loadedPlaylists.FirstOrDefault(x => x.Id == playlistId);

			// An unknown id or an already active playlist leaves every playlist's activity as it
			// was, and Take still goes ahead.
			if (loadedPlaylist != null && !loadedPlaylist.IsActive) {
				DeactivateActivePlaylists();
				loadedPlaylist.Activate();
			}
		}


		private void DeactivateActivePlaylists()
		{
			foreach (var loadedPlaylist in loadedPlaylists.Where(x => x.IsActive)) {
				loadedPlaylist.Deactivate();
			}
		}
	}
}
