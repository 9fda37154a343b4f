/*
 * Finds a playlist's playout service by ID; LoadedPlaylists implements it.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IPlayoutServiceRepository
    {
        IPlayoutService Find(string id);
    }
}
