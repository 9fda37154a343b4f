/*
 * Pairs a playlist with the version it was loaded at and holds its mutable playout state: the
 * command factory, the current operation state, and the current and next item positions. The
 * object acts as its own state, so PlaylistState returns this.
 */
using System;
using Renlerix.Command;

namespace Renlerix.Playlist.PlaylistService
{
	#region LoadedPlaylist

	/// <summary>
	/// Serializable, so the playlist, command factory and operation state it refers to must
	/// serialize too.
	/// </summary>
	[Serializable]
	public class LoadedPlaylist : ILoadedPlaylistState
	{
		public LoadedPlaylist(int theVersion, IPlaylist thePlaylist)
		{
			mVersion = theVersion;
			mPlaylist = thePlaylist;
		}

		#region ILoadedPlaylist Members

		public ILoadedPlaylistState PlaylistState
		{
			get
			{
				return this;
			}
		}

		public IPlaylist Playlist
		{
			get 
			{
				return mPlaylist;
			}
		}

		public int PlaylistVersion
		{
			get
			{
				return mVersion;
			}
		}


		public ICommandServiceFactory CommandFactory
		{
			get 
			{
				return mCommandFactory;
			}
			set
			{
				mCommandFactory = value;
			}
		}

		public string PlaylistCommandID
		{
			get
			{
				return mPlaylist.ID;
			}
		}

		#endregion

		#region ILoadedPlaylistState Members

		public IOperationState CurrentOperationState
		{
			get
			{
				return mOperationState;
			}
			set
			{
				mOperationState = value;
			}
		}

		/// <summary>
		/// Positions start at 0, and the operation state starts as null until set.
		/// </summary>
		public int NextItem
		{
			get 
			{
				return mNext;
			}
			set
			{
				mNext = value;
			}
		}

		public int CurrentItem
		{
			get 
			{
				return mCurrent;
			}
			set
			{
				mCurrent = value;
			}
		}

		#endregion

		private IPlaylist mPlaylist;
		private ICommandServiceFactory mCommandFactory;
		private int mVersion;
		private IOperationState mOperationState;
		private int mNext;
		private int mCurrent;
	}

	#endregion

}
