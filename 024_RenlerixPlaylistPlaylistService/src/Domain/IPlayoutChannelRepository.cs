/*
 * Finds a PlayoutChannel by number; LoadedPlaylists returns null when none match.
 */
using System;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IPlayoutChannelRepository
    {
        PlayoutChannel Find(Int32 channel);
    }
}
