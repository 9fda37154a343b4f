using Renlerix.Playlist;

namespace Renlerix.Camio.Playlist.Translation
{
    /// <summary>
    /// The playlist service that the CAMIO ingest keeps its running-order versions in.
    /// </summary>
    public static class PlaylistHelper
    {
        public static IPlaylistService LocalService { get; set; }
    }
}
