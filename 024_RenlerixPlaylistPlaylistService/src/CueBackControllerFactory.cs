/*
 * Chooses the cue-back controller from the operation state: looping when looping is enabled,
 * otherwise linear, each built from the same four arguments.
 */
using System.Collections;

namespace Renlerix.Playlist.PlaylistService
{
	public static class CueBackControllerFactory
	{
		public static CueBackController Create(IPlaylist oldPlaylist, IList oldPlaylistStatuses, IWorkingPlaylist workingPlaylist, OperationState operationState)
		{
			if (operationState.LoopEnabled)
			{
				return new LoopingCueBackController(oldPlaylist, oldPlaylistStatuses, workingPlaylist, operationState);
			}
			else
			{
				return new LinearCueBackController(oldPlaylist, oldPlaylistStatuses, workingPlaylist, operationState);
			}
		}
	}
}
