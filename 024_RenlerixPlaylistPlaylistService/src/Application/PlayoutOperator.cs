/*
 * Forwards take, stop and pause-release commands for a loaded playlist to the playout channel it
 * is assigned to. Each handler reads the channel number from the playlist and holds that channel's
 * lock from PlayoutChannelLockPool for the whole lookup-and-act sequence. It finds the channel by
 * number and the playout service by playlist Id, then calls the channel with that service. Holding
 * the lock across both lookups and the call keeps two commands for one channel from interleaving,
 * while different channels proceed in parallel.
 */
using Renlerix.Playlist.PlaylistService.Domain;

namespace Renlerix.Playlist.PlaylistService.Application {
    public class PlayoutOperator {
        private readonly IPlayoutChannelRepository playoutChannelRepository;
        private readonly IPlayoutServiceRepository playoutServiceRepository;

        public PlayoutOperator(IPlayoutChannelRepository playoutChannelRepository, IPlayoutServiceRepository playoutServiceRepository)
        {
            this.playoutChannelRepository = playoutChannelRepository;
            this.playoutServiceRepository = playoutServiceRepository;
        }

        public void HandleReleasePause(ILoadedPlaylist loadedPlaylist, IPlaylistItem playlistItem) {
            int channel = loadedPlaylist.Channel;
            lock (PlayoutChannelLockPool.Instance.Borrow(channel))
            {
                var playoutChannel = playoutChannelRepository.Find(channel);
                var playoutService = playoutServiceRepository.Find(loadedPlaylist.Id);
                // If either the channel or the playout service is not found, the command is
                // dropped without error.
                if (playoutChannel != null && playoutService != null) {
                    playoutChannel.ReleasePause(playoutService, playlistItem);
                }
            }
        }

        public void HandleStop(ILoadedPlaylist loadedPlaylist, string playlistItemId) {
            int channel = loadedPlaylist.Channel;
            lock (PlayoutChannelLockPool.Instance.Borrow(channel))
            {
                var playoutChannel = playoutChannelRepository.Find(channel);
                var playoutService = playoutServiceRepository.Find(loadedPlaylist.Id);
                if (playoutChannel != null && playoutService != null) {
                    playoutChannel.Stop(playoutService, playlistItemId);
                }
            }
        }

        public void HandleTake(ILoadedPlaylist loadedPlaylist, string playlistItemId) {
            int channel = loadedPlaylist.Channel;
            string playlistId = loadedPlaylist.Id;
            lock (PlayoutChannelLockPool.Instance.Borrow(channel))
            {
                var playoutChannel = playoutChannelRepository.Find(channel);
                var playoutService = playoutServiceRepository.Find(playlistId);
                if (playoutChannel != null && playoutService != null) {
                    // Take alone also passes the playlist Id, which is read once before the lock
                    // is taken.
                    playoutChannel.Take(playoutService, playlistId, playlistItemId);
                }
            }
        }
    }
}
