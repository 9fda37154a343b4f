/*
 * Shorthand for building cue-back enumerators over playlist items from a starting index. It fixes
 * the direction to Backward or Forward and passes the operation state to CueBackEnumeratorFactory,
 * which builds the enumerator.
 */
using System.Collections.Generic;

namespace Renlerix.Playlist.PlaylistService
{
    public static class IEnumerableOfIPlaylistItemExtensions
    {
        public static ICueBackEnumerator ToBackwardCueBack(this IEnumerable<IPlaylistItem> enumerable, int startingIndex, OperationState operationState)
        {
            return CueBackEnumeratorFactory.Create(startingIndex, enumerable, OperationDirection.Backward, operationState);
        }

        public static ICueBackEnumerator ToForwardCueBack(this IEnumerable<IPlaylistItem> enumerable, int startingIndex, OperationState operationState)
        {
            return CueBackEnumeratorFactory.Create(startingIndex, enumerable, OperationDirection.Forward, operationState);
        }
    }
}
