/*
 * Derives a playlist's channel number from the last character of its first target's ID.
 */
using System;
using System.Linq;
using Renlerix.Target;
using Renlerix.Playlist.PlaylistService.Infrastructure;

namespace Renlerix.Playlist.PlaylistService.Infrastructure
{
    public static class IPlaylistExtensions
    {
        public static int GetChannel(this IPlaylist playlist)
        {
            if (playlist.Targets == null || playlist.Targets.Count == 0) return 0;
            var target = playlist.Targets.Cast<TargetDefiner>().First().ID;
            // For example, an ID ending in "3" gives 3; no targets gives 0; a non-digit last
            // character makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(target.Substring(target.Length - 1, 1));
        }
    }
}
