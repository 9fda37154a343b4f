/*
 * Lets plugins insert playlist items, with or without replacing, and register drag types.
 */
using Renlerix.Isq.Plugin;

namespace Renlerix.Playlist
{
    public interface IWrapperMediator
    {
        void Insert(Renlerix.Playlist.IPlaylistItem item);
        void InsertAndReplace(Renlerix.Playlist.IPlaylistItem item);
        void RegisterDragType(string type, IISQPlugin thePlugin);
    }
}
