/*
 * Contract for setting a playlist's operation direction and loop flag.
 */
namespace Renlerix.Playlist.PlaylistService.Domain
{
    public interface IPlaylistCursor
    {
        void ChangeDirection(OperationDirection direction);
        void ToggleLoop(bool loop);
    }
}
