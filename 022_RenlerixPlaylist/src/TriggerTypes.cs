/*
 * Lists three trigger kinds and declares signatures for callbacks that take a playlist item and
 * for events that carry one.
 */
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Utilities.MacroValue;
using Renlerix.Target;

namespace Renlerix.Playlist
{
    public enum TriggerTypes
    {
        Immediate,
        MasterTrigger,
        SystemTrigger
    }

    #region Event Stuff
    public delegate void PlaylistItemDel(IPlaylistItem theItem);
    public delegate void PlaylistItemEventHandler(object sender, PlaylistItemEventArgs e);
    #endregion
}
