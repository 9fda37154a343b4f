/*
 * A BasePlaylistItem subclass that adds only a read-only Playable flag; the ID constructor passes
 * its ID to the base.
 */
namespace Renlerix.Playlist
{
	public class StubPlaylistItem : BasePlaylistItem
	{
		#region Member Variables

		bool mPlayable;

		#endregion
		#region Properties

		public bool Playable
		{
			get
			{
				return mPlayable;
			}
		}

		#endregion
		#region Construction

		public StubPlaylistItem() { }
		public StubPlaylistItem( string ID ) : base( ID ) { }

		#endregion
	}
}
