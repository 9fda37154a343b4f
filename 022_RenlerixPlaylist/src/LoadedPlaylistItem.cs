namespace Renlerix.Playlist
{
	/// <summary>
	/// Contains an IPlaylistItem and any additional information needed for a LoadedPlaylistAgent to work.
	/// </summary>
	public class LoadedPlaylistItem
	{
		#region Member data

		private IPlaylistItem mItem;
		private PlaylistItemStatus mStatus;

		#endregion
		#region Construction

		/// <summary>
		/// Neither argument is checked, so either may be null.
		/// </summary>
		public LoadedPlaylistItem( IPlaylistItem theItem, PlaylistItemStatus theStatus )
		{
			mItem = theItem;
			mStatus = theStatus;
		}

		#endregion
		#region Properties

		public IPlaylistItem Item
		{
			get
			{
				return mItem;
			}

		}

		public PlaylistItemStatus Status
		{
			get
			{
				return mStatus;
			}
		}

		#endregion
	}
}
