/*
 * Identifies an item's place in a playlist by playlist id, item id and numeric index. The index
 * and item id can be changed together under a lock, while the playlist id is fixed at
 * construction. Two locations are equal only when all three values match.
 */
using System;

namespace Renlerix.Playlist
{
	/// <summary>
	/// The location of a playlistitem as well as the Playlist.
	/// </summary>
	[Serializable]
	public class Location
	{
		/// <summary>
		/// Index -1 marks a location with no position; NoIndexPrototype pairs it with empty ids.
		/// </summary>
		public const int NoIndex = -1;

		private int mIndex;
		private string mPlaylistItemID;
		private string mPlaylistID;

		public Location ( string playlistID, string playlistItemID, int index )
		{
			mPlaylistID = playlistID;
			mPlaylistItemID = playlistItemID;
			mIndex = index;
		}

		public void ChangeLocation( int index, string playlistItemID ) 
		{
			lock(this)
			{
				mIndex = index;
				mPlaylistItemID = playlistItemID;
			}
		}

		public int Index
		{
			get { return(mIndex); }
		}

		public string PlaylistItemID
		{
			get { return(mPlaylistItemID); }
		}

		public string PlaylistID
		{
			get { return(mPlaylistID); }
		}

		public override bool Equals(object obj)
		{
			lock(this)
			{
				Location aLocation = obj as Location;
				if( aLocation == null )
					return (false);

				if( aLocation.Index != this.Index )
					return(false);

				if( aLocation.PlaylistID != this.PlaylistID )
					return(false);

				if( aLocation.PlaylistItemID != this.PlaylistItemID )
					return(false);

				return(true);
			}
		}

		public static readonly Location NoIndexPrototype = new Location("", "", NoIndex );
	}
}
