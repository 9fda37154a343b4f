using System.Collections.Generic;

namespace Renlerix.Playlist.PlaylistService
{
    /// <summary>
    /// Walks the items to cue back from a starting index.
    /// </summary>
    public interface ICueBackEnumerator : IEnumerator<IPlaylistItem>, IEnumerable<IPlaylistItem>
    {
    }
}
