/*
 * Finds one playlist's state by ID, or all; LoadedPlaylists returns an array snapshot.
 */
using System.Collections.Generic;

namespace Renlerix.Playlist.PlaylistService
{
    public interface IPlaylistStateRepository
    {
        IPlaylistState Find(string playlistId);
        IEnumerable<IPlaylistState> FindAll();
    }
}
