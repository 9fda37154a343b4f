/*
 * Keeps one IParte per playlist ID, built by the factory in Load, and serves it through five
 * repository interfaces so each caller sees only the role it needs. Every lookup scans the stored
 * values under one shared lock; the ID lookups match on the IParte's Id rather than the dictionary
 * key. The channel and running-order lookups wrap all matches in one returned object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Renlerix.Playlist.PlaylistService.Domain;
using PlayoutChannel = Renlerix.Playlist.PlaylistService.Domain.PlayoutChannel;

namespace Renlerix.Playlist.PlaylistService.Application
{
    public class LoadedPlaylists : IPlaylistCursorRepository, IPlaylistStateRepository, IPlayoutChannelRepository, IPlayoutServiceRepository, IRunningOrderRepository
    {
        /// <summary>
        /// Keyed by the IPlaylist.ID passed to Load, so it holds at most one IParte per key.
        /// </summary>
        readonly Dictionary<string, IParte> partes;
        readonly IParteFactory parteFactory;
        /// <summary>
        /// Guards partes in every method, since Load can add entries while lookups enumerate the
        /// values.
        /// </summary>
        readonly object partesLock;

        public LoadedPlaylists(IParteFactory parteFactory)
        {
            this.parteFactory = parteFactory;
            partes = new Dictionary<string, IParte>();
            partesLock = new object();
        }

        /// <summary>
        /// Synchronized makes subscribing and unsubscribing lock on this instance; it does not
        /// cover raising the event in Load.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event Action<IPlaylist> PlaylistLoaded;

        public ILoadedPlaylist Find(string playlistId)
        {
            lock (partesLock)
            {
                return partes.Values
                             .FirstOrDefault(x => x.Id == playlistId);
            }
        }

        public void Load(IPlaylist playlist)
        {
            lock (partesLock)
            {
                // A repeated ID keeps the first IParte and skips the factory, yet the event below
                // still fires, so loading one playlist twice notifies subscribers twice.
                if (!partes.ContainsKey(playlist.ID))
                {
                    var parte = parteFactory.Create(playlist);
                    partes.Add(playlist.ID, parte);
                }
            }
            // Raised after the lock is released, so handlers never run while partes is locked.
            if (PlaylistLoaded != null)
            {
                PlaylistLoaded.Invoke(playlist);
            }
        }

        IPlaylistCursor IPlaylistCursorRepository.Find(string playlistId)
        {
            lock (partesLock)
            {
                return partes.Values
                             .FirstOrDefault(x => x.Id == playlistId);
            }
        }

        IPlaylistState IPlaylistStateRepository.Find(string playlistId)
        {
            lock (partesLock)
            {
                return partes.Values
                    .Where(x => x.Id == playlistId)
                    .FirstOrDefault();
            }
        }

        PlayoutChannel IPlayoutChannelRepository.Find(int channel)
        {
            lock (partesLock)
            {
                var playlistsOnChannel = partes.Values
                                           .Cast<ILoadedPlaylist>()
                                           .Where(x => x.Channel == channel);
                // Null when no loaded playlist is on that channel; otherwise every match goes into
                // one PlayoutChannel.
                return playlistsOnChannel.Count() > 0 ? new PlayoutChannel(playlistsOnChannel) : null;
            }
        }

        IPlayoutService IPlayoutServiceRepository.Find(string playlistId)
        {
            lock (partesLock)
            {
                return partes.Values
                    .Where(x => x.Id == playlistId)
                    .FirstOrDefault();
            }
        }

        IRunningOrder IRunningOrderRepository.Find(string runningOrderId)
        {
            lock (partesLock)
            {
                var playlistsWithSameRunningOrder = partes.Values
                                                        .Cast<IRunningOrderPlaylist>()
                                                        .Where(x => x.RunningOrderId == runningOrderId);
                // Cast throws if a stored IParte is not an IRunningOrderPlaylist; null means no
                // playlist has that running order.
                return playlistsWithSameRunningOrder.Count() > 0 ? new RunningOrder(playlistsWithSameRunningOrder) : null;
            }
        }

        IEnumerable<IPlaylistState> IPlaylistStateRepository.FindAll()
        {
            lock (partesLock)
            {
                // ToArray copies under the lock, so callers iterate a snapshot that later Loads
                // don't change.
                return partes.Values.ToArray();
            }
        }
    }
}
