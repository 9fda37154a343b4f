using System.Collections;
using System.Collections.Generic;

namespace Renlerix.Playlist
{
    public enum OperationDirection
    {
        Forward,
        Backward,
        Up = Forward,
        Forwards = Forward,
        Down = Backward
    }

    /// <summary>
    /// Client-facing state of a playlist item's playback.
    /// </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// Signifies that no operations are going on.  It may also mean in
        /// the WithAssetTrigger model that if asset in preview player is playing, it is paused.
        /// </summary>
        Idle,

        /// <summary>
        /// Signifies that the playlist item is currently in the process of playing, through a loadout + pause, or a loadout only.
        /// It is currently just providing information to the clients.
        /// </summary>
        Playing,

        /// <summary>
        /// Signifies that the playlist item is in the FirstLoadIn, SecondLoadIn, or PausedAfterSecondLoadIn TakeStage, and is waiting until it is next taken or removed from the Onscreen Player.
        /// </summary>
        Waiting
    }

    /// <summary>
    /// Receives the statuses changed since the last notification, not the full set.
    /// </summary>
    public delegate void StatusChangeDel(IList changedStatuses);
}
