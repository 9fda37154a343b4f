/*
 * Contract for a loaded playlist entity: a channel number, activation state, and request events
 * that each pass the raising playlist plus one argument.
 */
using System;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface ILoadedPlaylist : IEntity
    {
        event Action<ILoadedPlaylist, OperationDirection> DirectionChangeRequested;
        event Action<ILoadedPlaylist, bool> LoopToggleRequested;
        event Action<ILoadedPlaylist, IPlaylistItem> ReleasePauseRequested;
        event Action<ILoadedPlaylist, string> StopRequested;
        event Action<ILoadedPlaylist, string> TakeRequested;

        int Channel { get; }
        bool IsActive { get; }
        void Activate();
        void Deactivate();
    }
}
