/*
 * Declares one accessor that returns a playlist service.
 */
namespace Renlerix.Playlist
{
    public interface IPlaylistServiceFactory
    {
        IPlaylistService GetPlaylistService();
    }
}
