/*
 * Finds a playlist cursor by playlist ID; LoadedPlaylists implements it.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IPlaylistCursorRepository
    {
        IPlaylistCursor Find(string playlistId);
    }
}
