/*
 * Fans running-order availability and playlist updates out to the playlists the running order
 * holds.
 */
using System.Collections.Generic;
using System.Linq;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    public class RunningOrder : IRunningOrder
    {
        private readonly IEnumerable<IRunningOrderPlaylist> runningOrderPlaylists;

        public RunningOrder(IEnumerable<IRunningOrderPlaylist> runningOrderPlaylists) {
            this.runningOrderPlaylists = runningOrderPlaylists;
        }

        public void Mos() {
            foreach (var runningOrderPlaylist in runningOrderPlaylists) {
                runningOrderPlaylist.Mos();
            }
        }

        public void UnMos() {
            foreach (var runningOrderPlaylist in runningOrderPlaylists) {
                runningOrderPlaylist.UnMos();
            }
        }

        public void Update(IPlaylist playlist) {
            // Matches on Id equal to the playlist's ID and updates only the first match; a
            // playlist not in the running order is ignored. The sequence is enumerated again on
            // each call.
            var runningOrderPlaylist = runningOrderPlaylists.FirstOrDefault(x => x.Id == playlist.ID);
            if (runningOrderPlaylist != null) {
                runningOrderPlaylist.Update(playlist);
            }
        }
    }
}
