/*
 * Applies operator changes of direction and loop mode to a loaded playlist's cursor. Each handler
 * takes the per-channel lock from the shared PlayoutChannelLockPool, so these changes run one at a
 * time with the take, stop and pause-release handlers that lock the same channel.
 */
using Renlerix.Playlist.PlaylistService.Domain;

namespace Renlerix.Playlist.PlaylistService.Application
{
    public class PlaylistDirector
    {
        private readonly IPlaylistCursorRepository playlistCursorRepository;

        public PlaylistDirector(IPlaylistCursorRepository playlistCursorRepository) {
            this.playlistCursorRepository = playlistCursorRepository;
        }

        public void HandleDirectionChange(ILoadedPlaylist playlist, OperationDirection direction) {
            lock (PlayoutChannelLockPool.Instance.Borrow(playlist.Channel)) {
                IPlaylistCursor cursor = playlistCursorRepository.Find(playlist.Id);
                // A playlist without a cursor in the repository is left alone and the call does
                // nothing.
                if (cursor != null) {
                    cursor.ChangeDirection(direction);
                }
            }
        }

        public void HandleLoopToggle(ILoadedPlaylist playlist, bool loop) {
            lock (PlayoutChannelLockPool.Instance.Borrow(playlist.Channel))
            {
                IPlaylistCursor cursor = playlistCursorRepository.Find(playlist.Id);
                if (cursor != null) {
                    cursor.ToggleLoop(loop);
                }
            }
        }
    }
}
