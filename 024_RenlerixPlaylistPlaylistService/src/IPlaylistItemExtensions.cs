/*
 * Tells whether an item is on air by searching the status list for an entry with the item's ID and
 * an on-air output state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Renlerix.Command;
using Renlerix.Options;
using Renlerix.Status;

namespace Renlerix.Playlist.PlaylistService
{
	public static class IPlaylistItemExtensions
	{
		public static bool IsOnAir(this IPlaylistItem playlistItem, IList statuses)
		{
			Func<PlaylistItemStatus, bool> isOnAirStatus = status =>
			{
				IStatus outputState = status.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId);
				return (outputState != null && outputState.ID == OutputState.OnAirId && status.Location.PlaylistItemID == playlistItem.ID);
			};

			// The cast throws if any element isn't a PlaylistItemStatus, and an empty list gives
			// false.
			return (Enumerable.Cast<PlaylistItemStatus>(statuses).FirstOrDefault(isOnAirStatus) != null);			
		}
	}
}
