using System;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    /*
     * Add members here, not IParte
     */
    public interface IEntity
    {
        /// <summary>
        /// The lookup key used by the repositories.
        /// </summary>
        String Id { get; }

    }
}
