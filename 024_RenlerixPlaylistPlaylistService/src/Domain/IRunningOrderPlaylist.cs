/*
 * A playlist as one member of a running order; LoadedPlaylists groups these by RunningOrderId to
 * build the RunningOrder it returns.
 */
using System;
using Renlerix.Playlist.PlaylistService.Infrastructure;

namespace Renlerix.Playlist.PlaylistService.Domain
{
    /*
     * Add members here, not IParte
     */
    public interface IRunningOrderPlaylist : IEntity
    {
        String RunningOrderId { get; }
        
        void Mos();
        void UnMos();
        void Update(IPlaylist playlist);
    }
}
