/*
 * Creates a new Parte for the given playlist on each call.
 */
namespace Renlerix.Playlist.PlaylistService
{
    public class ParteFactory : IParteFactory
    {
        public IParte Create(IPlaylist playlist)
        {
            return new Parte(playlist);
        }
    }
}
