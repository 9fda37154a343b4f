/*
 * Playout operations on a playlist: release a paused item, or stop or take an item by its ID.
 */
using System;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IPlayoutService
    {
        void ReleasePause(IPlaylistItem playlistItem);
        void Stop(String playlistItemId);
        void Take(String playlistItemId);
    }
}
