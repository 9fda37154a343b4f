using System;

namespace Renlerix.Playlist
{
	public class PlaylistItemEventArgs : EventArgs
	{

		#region Members
		IPlaylistItem item;
		Location location;
		#endregion

		#region Public Properties
		public Location Location
		{
			get { return location; }
		}
		public IPlaylistItem Item
		{
			get { return item; } 
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Playlist event arg that doesn't get an index.
		/// </summary>
		/// <param name="item"></param>
		public PlaylistItemEventArgs( IPlaylistItem item )
		{
			this.item = item;
			this.location = Location.NoIndexPrototype;
		}

		/// <summary>
		/// Playlist event that gets an index
		/// </summary>
		/// <param name="item"></param>
		/// <param name="location"></param>
		public PlaylistItemEventArgs( IPlaylistItem item, Location location )
		{
			this.item = item;
			this.location = location;
		}
		#endregion

	}
}
