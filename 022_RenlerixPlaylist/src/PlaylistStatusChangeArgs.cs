using System;
using Renlerix.Status;

namespace Renlerix.Playlist
{
	/// <summary>
	/// PlaylistStatusChangeArgs are used to communicate changes between playlist item status between multiple
	/// bits of code.
	/// </summary>
	[Serializable]
	public class PlaylistStatusChangeArgs
	{
		/// <summary>
		/// Create a new PlaylistStatusChangeArgs
		/// </summary>
		/// <param name="theChangeRequester">The object that requested this status to change.</param>
		/// <param name="theItemLocation">A location of the playlist item that is changing.</param>
		/// <param name="theStatusCollectionID">An ID representing which status type has changed.</param>
		/// <param name="theNewStatus">The new status.</param>
		public PlaylistStatusChangeArgs( object theChangeRequester, Location theItemLocation, string theStatusCollectionID, IStatus theNewStatus )
		{
			mChangeRequester = theChangeRequester;
			mItemLocation = theItemLocation;
			mStatusCollectionID = theStatusCollectionID;
			mNewStatus = theNewStatus;
		}

		#region Member Variables

		private object mChangeRequester;
		private Location mItemLocation;
		private string mStatusCollectionID;
		private IStatus mNewStatus;

		#endregion
		#region Properties

		public object ChangeRequester
		{
			get { return mChangeRequester; }
		}

		/// <summary>
		/// Settable so the location can be corrected if the item moves before the notice is
		/// handled.
		/// </summary>
		public Location ItemLocation
		{
			get { return mItemLocation; }
			set { mItemLocation = value; }
		}

		public IStatus NewStatus
		{
			get { return mNewStatus; }
		}

		public string StatusCollectionID
		{
			get { return mStatusCollectionID; }
		}

		#endregion
	}
}
