/*
 * Polls the running orders known to CamioPlaylistService every two seconds on a
 * System.Timers.Timer. Each change in a running order's active flag goes to the local playlist
 * service as an UpdateAvailablePlaylistStatus command. mSent holds the last flag sent for each
 * moniker, so an unchanged order is not sent again.
 */
using System;
using System.Collections.Generic;
using Renlerix.Camio;
using Renlerix.Camio.Playlist.Translation;
using Renlerix.Isq.Service.Plugins.CamioIngestion;

namespace IsqCamioIngestPlugin
{
    /// <summary>
    /// Tells the playlist service, on a timer, which running orders CAMIO has marked active, so
    /// their playlists are made available or unavailable.
    /// </summary>
    public class AvailablePlaylistNotifier
    {
        /// <summary>
        /// In milliseconds, as System.Timers.Timer expects.
        /// </summary>
        private const double NotifyInterval = 2000;
        private const string RetrievalFailed = "Get active running orders failed.";

        private readonly CamioPlaylistService mPlaylistService;
        private readonly Dictionary<string, bool> mSent = new Dictionary<string, bool>();
        private readonly System.Timers.Timer mTimer = new System.Timers.Timer(NotifyInterval);

        public AvailablePlaylistNotifier(CamioPlaylistService playlistService)
        {
            mPlaylistService = playlistService;
            // Elapsed is raised on a thread-pool thread, not on the thread that called Start.
            mTimer.Elapsed += (s, e) => Notify();
        }

        public void Start()
        {
            mTimer.Start();
        }

        public void Stop()
        {
            mTimer.Stop();
        }

        private void Notify()
        {
            try
            {
                foreach (ActiveRunningOrder runningOrder in mPlaylistService.GetActiveRunningOrders())
                {
                    bool sent;
                    if (mSent.TryGetValue(runningOrder.Moniker, out sent) && sent == runningOrder.Active)
                        continue;
                    PlaylistHelper.LocalService.SubmitCommand("UpdateAvailablePlaylistStatus",
                        new object[] { runningOrder.Moniker, runningOrder.Caption, runningOrder.Active });
                    // This is recorded only after SubmitCommand returns. If the submit throws, the
                    // order is sent again on the next tick.
                    mSent[runningOrder.Moniker] = runningOrder.Active;
                }
            }
            catch (Exception ex)
            {
                // An exception ends this tick, and any orders not yet handled are tried again on
                // the next one.
                CamioLogger.LogInfo(RetrievalFailed + " " + ex.Message);
            }
        }
    }
}
