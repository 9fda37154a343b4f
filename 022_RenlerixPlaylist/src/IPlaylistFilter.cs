/*
 * Declares a single test of whether a playlist item is included.
 */
namespace Renlerix.Playlist
{
    public interface IPlaylistFilter
    {
        bool IsItemIncluded(IPlaylistItem theItem);
    }
}
