/*
 * Builds an IParte from a playlist; LoadedPlaylists calls it once per new ID.
 */
namespace Renlerix.Playlist.PlaylistService
{
    public interface IParteFactory
    {
        IParte Create(IPlaylist playlist);
    }
}
