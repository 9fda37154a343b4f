/*
 * Operations on a whole running order: Mos, UnMos, and Update from a playlist.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IRunningOrder
    {
        void Mos();
        void UnMos();
        void Update(IPlaylist playlist);
    }
}
