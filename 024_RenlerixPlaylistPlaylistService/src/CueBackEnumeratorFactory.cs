/*
 * Chooses how cue-back walks a playlist. The step is +1 when the desired direction equals the
 * current operation direction and -1 when they differ; for example, desired Up while running Down
 * gives -1. Looping mode picks the wrapping enumerator, and otherwise the linear one is used.
 */
namespace Renlerix.Playlist.PlaylistService
{
	using System.Collections.Generic;

	public static class CueBackEnumeratorFactory
	{
		public static ICueBackEnumerator Create(int startingIndex, IEnumerable<IPlaylistItem> playlistItems, OperationDirection desiredDirection, OperationState operationState)
		{
			int traversalFactor;

			if (desiredDirection == OperationDirection.Up) {
				traversalFactor = operationState.Direction == OperationDirection.Up ? 1 : -1;
			}
			else {
				traversalFactor = operationState.Direction == OperationDirection.Up ? -1 : 1;
			}

			if (operationState.LoopEnabled) {
				return new LoopingCueBackEnumerator(startingIndex, playlistItems, traversalFactor);
			}

			return new LinearCueBackEnumerator(startingIndex, playlistItems, traversalFactor);
		}
	}
}
