using System;

using Renlerix.Playlist.PlaylistService.Domain;

namespace Renlerix.Playlist.PlaylistService
{
    /// <summary>
    /// A loaded playlist with everything the service does with it. It has no members of its own:
    /// they go into the interfaces it joins.
    /// </summary>
    public interface IParte : ILoadedPlaylist, IPlaylistCursor, IPlaylistState, IPlayoutService, IRunningOrderPlaylist, IDisposable
    {
    }
}
