/*
 * Process-wide LockPool keyed by channel number; every caller going through Instance gets the same
 * lock object for the same channel.
 */
using Renlerix.Playlist.PlaylistService.Infrastructure;

namespace Renlerix.Playlist.PlaylistService.Application {
    public class PlayoutChannelLockPool : LockPool<int> {
        private static readonly PlayoutChannelLockPool instance = new PlayoutChannelLockPool();

        public static PlayoutChannelLockPool Instance {
            get { return instance; }
        }
    }
}
