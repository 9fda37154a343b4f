/*
 * Read view of a loaded playlist's state: its channel, item statuses, target and per-item options
 * keyed by string. It can also find an item by ID and copy the playlist without its items.
 */
using System.Collections;
using System.Collections.Generic;
using Renlerix.Status;
using Renlerix.Target;

namespace Renlerix.Playlist.PlaylistService
{
    public interface IPlaylistState
    {
        int Channel { get; }
        IList ItemStatuses { get; }
        LoadedPlaylist PlaylistState { get; }
        TargetDefiner Target { get; }

        IPlaylist CreateCopyNoItems();
        IPlaylistItem FindItemById(string playlistItemId);
        Dictionary<string, Renlerix.Utility.Options.OptionCollection> GetItemsOptions();
    }
}
