/*
 * Scans per-item statuses to pick the playlist item that is loaded or about to be. An item whose
 * output state is loaded wins over one marked current but not on air.
 */
using System.Collections;
using System.Collections.Generic;

using Renlerix.Status;

namespace Renlerix.Playlist.PlaylistService
{
	public static class IPlaylistExtensions
	{
		public static IPlaylistItem FindLoadedOrLoadingItem(this IPlaylist playlist, IList statuses)
		{
			IPlaylistItem lastItemWithActiveOutput = null;
			IPlaylistItem loadedItem = null;

			foreach (PlaylistItemStatus itemStatus in statuses)
			{
				IStatus currentTakeStage = itemStatus.GetStatus(PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID);
				IStatus outputState = itemStatus.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId);

				// Matches an item whose playlist status is current and whose output state is
				// missing or not on air; each later match overwrites the last, so the final one in
				// list order is kept.
				if (currentTakeStage != null
					&& currentTakeStage.ID == PlaylistItemStatus.CurrentID
					&& (outputState == null || outputState.ID != OutputState.OnAirId))
				{
					lastItemWithActiveOutput = playlist.FindItemByID(itemStatus.Location.PlaylistItemID);
				}

				if (outputState != null && outputState.ID == OutputState.LoadedStatusId)
				{
					loadedItem = playlist.FindItemByID(itemStatus.Location.PlaylistItemID);
				}
			}

			if (loadedItem != null)
			{
				return loadedItem;
			}

			if (lastItemWithActiveOutput != null)
			{
				return lastItemWithActiveOutput;
			}

			return null;
		}
	}
}
