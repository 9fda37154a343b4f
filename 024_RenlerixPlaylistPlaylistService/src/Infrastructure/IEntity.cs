/*
 * Infrastructure entity with a string Id, separate from Domain.IEntity.
 */
namespace Renlerix.Playlist.PlaylistService.Infrastructure
{
    public interface IEntity
    {
        string Id { get; }
    }
}
