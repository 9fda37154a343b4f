/*
 * Finds a running order by ID; LoadedPlaylists returns null when nothing matches.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IRunningOrderRepository
    {
        IRunningOrder Find(string runningOrderId);
    }
}
