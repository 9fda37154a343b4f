using System;
using Renlerix.Asset;
using Renlerix.Status;

namespace Renlerix.Playlist
{
	/// <summary>
	/// EventArgs for keeping track of Playlist status changes.
	/// </summary>
	public class PlaylistAssetStatusChangedEventArgs : AssetStatusChangedEventArgs
	{
		/// <summary>
		/// Initialize with the changed playlist item and the new status.
		/// </summary>
		/// <param name="changedItem">Playlist Item Whos Status has Changed</param>
		/// <param name="newStatus">New Playlist Item Status</param>
		public PlaylistAssetStatusChangedEventArgs(IPlaylistItem changedItem, IStatus newStatus) :
			base(newStatus)
		{
			// The item is stored as given and may be null; the base class keeps the new status.
			this.mChangedItem = changedItem;
		}

		/// <summary>
		/// Provides access to the Item that had the status change.
		/// </summary>
		public IPlaylistItem Item
		{
			get{return this.mChangedItem;}
		}

        private IPlaylistItem mChangedItem;
    }
}
