/*
 * Looks up IParte objects, either all of them or one by playlist ID.
 */
using System.Collections.Generic;

namespace Renlerix.Playlist.PlaylistService
{
    public interface IParteRepository
    {
        IEnumerable<IParte> FindAll();
        IParte Find(string playlistId);
    }
}
