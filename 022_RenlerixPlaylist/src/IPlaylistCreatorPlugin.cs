/*
 * Defines a plugin that exposes an editor control and a settable mediator, turns dragged data of a
 * given type into a playlist item, and loads an item.
 */
using Renlerix.Isq.Plugin;
using System.Windows.Forms;

namespace Renlerix.Playlist
{
    public interface IPlaylistCreatorPlugin : IISQPlugin
    {
        Renlerix.Playlist.IWrapperMediator Mediator
        {
            get;
            set;
        }
        Control EditorControl { get;}
        Renlerix.Playlist.IPlaylistItem ProcessDragInfo(string type, object data);
        void LoadItem(Renlerix.Playlist.IPlaylistItem item);
    }
}
