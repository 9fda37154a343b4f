using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Renlerix.Asset;
using Renlerix.Command;
using Renlerix.Options;
using Renlerix.Status;
using Renlerix.Target;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist.PlaylistService
{
	/// <summary>
	/// Class for managing lists of playlist items and their respective statuses
	/// </summary>
	public class PlaylistMonitor : IWorkingPlaylist, IEnumerable<IPlaylistItem>
	{
		#region Member variables

		// Statuses of the playlist items
		IList mPlaylistItemStatuses;

		// Playlist being managed
		IPlaylist mPlaylist;

		// Lock for updating statuses
		object mStatusUpdateLock;

		// Event for when status changes.
		public event EventHandler PlaylistStatusChanged;

		#endregion Member variables

		#region Construction and finalization

		/// <summary>
		/// PlaylistMonitor constructor
		/// </summary>
		/// <param name="playlist"></param>
		public PlaylistMonitor(IPlaylist playlist)
		{
			// Statuses are built from the playlist, and indexes in one list are assumed to match
			// the other.
			mPlaylist = playlist;

			mPlaylistItemStatuses = new ArrayList(PlaylistItemStatus.CreateStatusList(mPlaylist));

			mStatusUpdateLock = new object();
		}
		#endregion Construction and Finalization

		#region IPlaylistMonitor Members

		#region Public Methods
		/// <summary>
		/// Clears the cursor & take statuses
		/// </summary>
		public void ClearStatus()
		{
			// Each call raises its own change notification if anything differs, so clearing can
			// notify twice.
			this.RefreshStatus(
				new PlaylistStatusChangeArgs[0],
				new EmptyDelegate(ResetCursorStatus));
			this.RefreshStatus(
				new PlaylistStatusChangeArgs[0],
				new EmptyDelegate(ResetTakeStageStatus));
		}

		/// <summary>
		/// Determines if an item with our id is found in our playlist
		/// </summary>
		/// <param name="id">the id to look for</param>
		/// <returns>true if the sequence contains an element that has the specified id</returns>
		public bool ContainsItem(string id)
		{
			return (FindItem(id) != null);
		}

		/// <summary>
		/// Locates a playlist item at the specified index in our sequence
		/// </summary>
		/// <param name="index">the index to search for</param>
		/// <returns>The found item, or null if not found</returns>
		public IPlaylistItem FindItem(int index)
		{
			// Out-of-range indexes, including -1 from IndexOf, give null instead of throwing.
			if (0 <= index && index < ItemCount)
				return mPlaylist[index];

			return null;
		}

		/// <summary>
		/// Locates a playlist item with the specified id in our sequence
		/// </summary>
		/// <param name="id">The id to search for</param>
		/// <returns>The found item, or null if not found</returns>
		public IPlaylistItem FindItem(string id)
		{
			return mPlaylist.FindItemByID(id);
		}

		/// <summary>
		/// Locates the PlaylistItemStatus at the specified index
		/// </summary>
		/// <param name="index"> The index to find the status of</param>
		/// <returns>The found PlaylistItemStatus, or null if it failed to find a status</returns>
		public PlaylistItemStatus FindStatus(int index)
		{
			if (index > -1 && index < ItemCount)
				return (PlaylistItemStatus)mPlaylistItemStatuses[index];

			return null;
		}

		/// <summary>
		/// Locates the PlaylistItemStatus of the PlaylistItem with the specified id
		/// </summary>
		/// <param name="id">The id of the item to find the status of</param>
		/// <returns>The status associated with the specified item, or null if not found</returns>
		public PlaylistItemStatus FindStatus(string id)
		{
			return FindStatus(IndexOf(id));
		}

		/// <summary>
		/// ID of the playlist associated with this monitor
		/// </summary>
		public string PlaylistId
		{
			get
			{
				return mPlaylist.ID;
			}
		}

		/// <summary>
		/// Locates the index of the PlaylistItem with the specified id
		/// </summary>
		/// <param name="id">The item to search for</param>
		/// <returns>the index of the item we are looking for, returns -1 if the id is not found</returns>
		public int IndexOf(string id)
		{
			Location location = LocationOf(id);
			return location == null ? -1 : location.Index;
		}

		/// <summary>
		/// Locates the index of the specified PlaylistItem
		/// </summary>
		/// <param name="item">The item to search for</param>
		/// <returns>The index of the specified item. Returns -1 if the element is not found</returns>
		public int IndexOf(IPlaylistItem item)
		{
			Location location = LocationOf(item);
			return location == null ? -1 : location.Index;
		}

		/// <summary>
		/// Returns the number of PlaylistItems in the list
		/// </summary>
		public int ItemCount
		{
			get
			{
				return mPlaylist.PlaylistItems.Count;
			}
		}

		/// <summary>
		/// Returns the location of the PlaylistItem at the specified index
		/// </summary>
		/// <param name="index">The index to find.</param>
		/// <returns>The Location of the PlaylistItem of that index.</returns>
		public Location LocationOf(int index)
		{
			// The index is passed straight to the playlist indexer without a range check.
			return mPlaylist.FindItem(mPlaylist[index]);
		}

		/// <summary>
		/// Returns the location of the specified PlaylistItem
		/// </summary>
		/// <param name="item">The item to find the index of</param>
		/// <returns>The Location of the specified item</returns>
		public Location LocationOf(IPlaylistItem item)
		{
			return mPlaylist.FindItem(item);
		}

		/// <summary>
		/// Returns the location of the specified PlaylistItem
		/// </summary>
		/// <param name="id">The id of the PlaylistItem to find the location of</param>
		/// <returns>The Location of the specified item</returns>
		public Location LocationOf(string id)
		{
			return mPlaylist.FindItem(id);
		}

		/// <summary>
		/// Name of the playlist associated with this monitor
		/// </summary>
		public string PlaylistName
		{
			get
			{
				return mPlaylist.Name;
			}
		}

		/// <summary>
		/// Applies a set of status changes to the manager.
		/// </summary>
		/// <param name="args">The status changes to apply.</param>
		/// <param name="resetDelegate">This method will be called before any status changes are made.</param>
		private void RefreshStatus(PlaylistStatusChangeArgs[] args, EmptyDelegate resetDelegate)
		{
			// The lock covers reset, apply and compare, so readers of ItemStatuses never see a
			// half-reset list.
			lock(mStatusUpdateLock)
			{
				// The snapshot must be taken before the reset so that a reset which changes
				// nothing observable does not raise a notification.
				IList<PlaylistItemStatus> oldPlaylistItemStatuses = ClonePlaylistItemStatuses();
				resetDelegate();

				foreach (PlaylistStatusChangeArgs pair in args)
				{
					// Changes whose index falls outside the status list are ignored.
					PlaylistItemStatus status = FindStatus(pair.ItemLocation.Index);
					if (status != null)
					{
						status.UpdateStatus(pair.StatusCollectionID, pair.NewStatus);
					}
				}

				// check if any are different, if so notify out playlist content handlers
				for (int i = 0; i < oldPlaylistItemStatuses.Count; i++)
				{
					if (this.mPlaylistItemStatuses[i].Equals(oldPlaylistItemStatuses[i]) == false)
					{
						if (PlaylistStatusChanged != null)
						{
							// The event is raised while the lock is held, so a handler calling
							// back into update methods from another thread will block.
							PlaylistStatusChanged(this, EventArgs.Empty);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Applies a set of cursor status changes to the manager.
		/// </summary>
		/// <param name="args">The status changes to apply.</param>
		public void UpdateCursorStatus(
			params PlaylistStatusChangeArgs[] args)
		{
			RefreshStatus(args, ResetCursorStatus);
		}

		/// <summary>
		/// Applies a set of status changes to the manager.
		/// </summary>
		/// <param name="args">The status changes to apply.</param>
		public void UpdateTakeStageStatus(
			params PlaylistStatusChangeArgs[] args)
		{
			RefreshStatus(args, ResetTakeStageStatus);
		}

		/// <summary>
		/// Sets all cursor statuses to none
		/// </summary>
		private void ResetCursorStatus()
		{
			// Statuses whose item is no longer in the playlist keep their cursor values.
			foreach (PlaylistItemStatus status in mPlaylistItemStatuses)
			{
				IPlaylistItem item = FindItem(status.Location.PlaylistItemID);

				if (item == null)
				{
					continue;
				}

				status.UpdateStatus(PlaylistItemStatus.PlaylistStatusCollectionID, null);
				status.UpdateStatus(PlaylistItemState.ItemStatusCollection.ID, null);
			}
		}

		/// <summary>
		/// Resets take stage statuses
		/// </summary>
		private void ResetTakeStageStatus()
		{
			foreach (PlaylistItemStatus status in mPlaylistItemStatuses)
			{
				status.UpdateStatus(OutputState.OutputStateStatusCollection.ID, OutputState.NoStateStatus);
			}
		}

		/// <summary>
		/// Replaces our playlist with the specified new one.
		/// </summary>
		/// <param name="playlist">The playlist to replace ours with</param>
		public void SwapPlaylist(IPlaylist playlist)
		{
			lock(mStatusUpdateLock)
			{
				// create new status collection, plugging in existing statuses where
				// they seem to apply
				ArrayList statusCollection = new ArrayList(PlaylistItemStatus.CreateStatusList(playlist));

				// FindStatus here still reads the old playlist and old status list, because both are
				// replaced only after the loop.
				for (int i = 0; i < playlist.NumItems; i++)
				{
					IPlaylistItem item = playlist[i];
					PlaylistItemStatus oldStatus = FindStatus(item.ID);
					if (oldStatus != null)
					{
						PlaylistItemStatus newStatus = (PlaylistItemStatus)statusCollection[i];
						if (oldStatus.ItemStateStatus != null)
						{
							newStatus.UpdateStatus(PlaylistItemState.ItemStatusCollection.ID, oldStatus.ItemStateStatus);
						}
						if (oldStatus.NextTakeStage != null)
						{
							newStatus.UpdateStatus(TakeStage.NextTakeStageCollection.ID, oldStatus.NextTakeStage);
						}
						if (oldStatus.CurrentTakeStage != null)
						{
							newStatus.UpdateStatus(TakeStage.CurrentTakeStageCollection.ID, oldStatus.CurrentTakeStage);
						}
						if (oldStatus.GetStatus(AssetStatus.AssetStatusCollection.ID, AssetStatus.AssetStatusTypeID) != null)
						{
							newStatus.UpdateStatus(AssetStatus.AssetStatusCollection.ID, oldStatus.GetStatus(AssetStatus.AssetStatusCollection.ID, AssetStatus.AssetStatusTypeID));
						}
						if (oldStatus.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId) != null)
						{
							newStatus.UpdateStatus(OutputState.OutputStateStatusCollection.ID, oldStatus.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId));
						}
						if (oldStatus.GetStatus(PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID) != null)
						{
							newStatus.UpdateStatus(PlaylistItemStatus.PlaylistStatusCollectionID, oldStatus.GetStatus(PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID));
						}
						if (oldStatus.GetStatus(PlaylistItemState.ItemStatusCollection.ID, PlaylistItemStatus.PlaylistStatusID) != null)
						{
							newStatus.UpdateStatus(PlaylistItemState.ItemStatusCollection.ID, oldStatus.GetStatus(PlaylistItemState.ItemStatusCollection.ID, PlaylistItemStatus.PlaylistStatusID));
						}
					}
				}

				// This swap is done inside mStatusUpdateLock.
				mPlaylist = playlist;
				mPlaylistItemStatuses = statusCollection;
			}
		}

		/// <summary>
		/// Applies the specified set of unavailable items to this manager
		/// </summary>
		/// <param name="unavailableItems">a Dictionary<playlist item id, asset status></param>
		public void UpdateUnavailableItems(Dictionary<string, IStatus> unavailableItems)
		{
			lock(mStatusUpdateLock)
			{
				bool statusChanged = false;
				
				foreach (PlaylistItemStatus status in mPlaylistItemStatuses)
				{
					// Assumes every status has an asset collection; GetStatusCollection is used
					// without a null check.
					IStatus lastAssetStatus = status.GetStatusCollection(AssetStatus.AssetStatusCollection.ID)
						.GetStatus(AssetStatus.AssetStatusTypeID);
					// Items absent from the dictionary are treated as available and have any
					// stored asset status cleared.
					if (unavailableItems.ContainsKey(status.Location.PlaylistItemID))
					{
						IStatus newAssetStatus = unavailableItems[status.Location.PlaylistItemID];
						// Comparing by ID means a repeated report with the same status raises no
						// event.
						if ((lastAssetStatus == null) || (lastAssetStatus.ID != newAssetStatus.ID))
						{
							status.UpdateStatus(AssetStatus.AssetStatusCollection.ID, newAssetStatus);
							statusChanged = true;
						}
					}
					else if (lastAssetStatus != null) // available and last read status != null
					{	
						status.UpdateStatus(AssetStatus.AssetStatusCollection.ID, null);
						statusChanged = true;
					}
				}

				// If any statuses changed, tell our user about the change
				if (statusChanged && PlaylistStatusChanged != null)
				{	   
					PlaylistStatusChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets playlist item options from the managed playlist
		/// </summary>
		/// <param name="playlistItemIDs">item IDs for which to return options</param>
		/// <returns>'id/OptionCollection' pairs</returns>
		internal Dictionary<string, OptionCollection> GetItemsOptions(
			List<string> playlistItemIDs)
		{
			return mPlaylist.GetItemsOptions(playlistItemIDs);
		}

		/// <summary>
		/// Gets playlist item options from the next version of the managed playlist
		/// </summary>
		/// <param name="playlistItemIDs">item IDs for which to return options</param>
		/// <returns>'id/OptionCollection' pairs</returns>
		internal Dictionary<string, OptionCollection> GetItemsOptionsNextVersion(
			List<string> playlistItemIDs)
		{
			if (mPlaylist.NextVersion == null)
			{
				return new Dictionary<string, OptionCollection>();
			}

			return mPlaylist.NextVersion.GetItemsOptions(playlistItemIDs);
		}

		/// <summary>
		/// Gets all playlist item options from the managed playlist
		/// </summary>
		/// <returns>'id/OptionCollection' pairs</returns>
		internal Dictionary<string, OptionCollection> GetItemsOptions()
		{
			List<string> itemIds = new List<string>();

			foreach (IPlaylistItem playlistItem in mPlaylist.PlaylistItems)
			{
				itemIds.Add(playlistItem.ID);
			}

			return GetItemsOptions(itemIds);			
		}
		#endregion Public Methods
		#endregion IWorkingPlaylist Members

		#region Public and internal members

		/// <summary>
		/// The underlying playlist
		/// </summary>
		internal IPlaylist Playlist
		{
			get
			{
				return mPlaylist;
			}
		}

		/// <summary>
		/// A collection of PlaylistItemStatus objects associated with this monitor
		/// </summary>
		internal IList ItemStatuses
		{
			get
			{
				IList itemStatuses;
				lock(mStatusUpdateLock)
				{
					// Returns a copy of the list so callers can enumerate it without the lock; the
					// status objects themselves are shared.
					PlaylistItemStatus[] internalItemStatuses = new PlaylistItemStatus[mPlaylistItemStatuses.Count];
					mPlaylistItemStatuses.CopyTo(internalItemStatuses, 0);
					itemStatuses = internalItemStatuses;
				}
				return itemStatuses;
			}
		}

		/// <summary>
		/// Inserts our playlist item at the specified index with the provided status.
		/// </summary>
		/// <param name="index">The index to place the specified item.</param>
		/// <param name="item">The item to insert.</param>
		/// <param name="status">The status to insert with the item.</param>
		internal void InsertItem(int index, IPlaylistItem item, PlaylistItemStatus status)
		{
			// At or past the end the item is appended; otherwise it goes in at the index and later
			// items shift up.
			if (index >= ItemCount)
			{
				mPlaylist.AddItem(item, index);
				mPlaylistItemStatuses.Add(status);
			}
			else
			{
				mPlaylist.AddExistingItem(item, index);
				mPlaylistItemStatuses.Insert(index, status);
			}

			// renumber the locations of all statuses
			for (int i = 0; i < mPlaylistItemStatuses.Count; i++)
			{
				Location ourLocation = ((PlaylistItemStatus)mPlaylistItemStatuses[i]).Location;
				ourLocation.ChangeLocation(i, ourLocation.PlaylistItemID);
			}
		}
		#endregion

		public void MarkUnavailable()
		{
			this.Playlist.Available = false;
		}

		public IEnumerator<IPlaylistItem> GetEnumerator()
		{
			return this.Playlist.Cast<IPlaylistItem>().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Copies each status so RefreshStatus can compare before and after values rather than the
		/// same objects.
		/// </summary>
		private IList<PlaylistItemStatus> ClonePlaylistItemStatuses()
		{
			var result = new List<PlaylistItemStatus>(this.mPlaylistItemStatuses.Count);
			foreach (PlaylistItemStatus status in this.mPlaylistItemStatuses)
			{
				result.Add(new PlaylistItemStatus(status));
			}
			return result;
		}
	}
}
