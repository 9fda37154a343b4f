using Renlerix.Asset;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Target;

namespace Renlerix.Playlist
{
    /// <summary>
    /// Playlist item backed by a playable asset, adding the asset and the transition the transport
    /// uses for it.
    /// </summary>
    public interface IPlaylistMediaItem : IPlaylistItem
    {
        #region Properties

        /// <summary>
        /// Gets the Playable Asset used by this item
        /// </summary>
        IPlayableItem PlayableItem
        {
            get;
        }

        /// <summary>
        /// Gets the transition type to be used by the Transport
        /// mechanism.
        /// </summary>
        ITransitionType TransitionType
        {
            // Read-only; the transport reads it when moving this item on or off air.
            get;
        }

        #endregion
    }
}
