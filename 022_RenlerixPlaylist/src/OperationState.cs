/*
 * Holds the run state of a playlist: status, direction, loop flag, current, next and previous
 * indices, a version counter, a rolling status counter, connection flag, last update time, lock
 * id, channel and a list of item statuses. Each value is a plain settable property with no checks,
 * and the two Increment methods bump their counters in place. Custom serialization writes each
 * value under a fixed key. The deserializing constructor reads them back, tolerating a missing
 * item-status list and falling back to version 1 when the version key is absent.
 */
using System;
using System.Collections;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Summary description for OperationState.
	/// </summary>
	[Serializable]
	public class OperationState : IOperationState, System.Runtime.Serialization.ISerializable
	{
		private const string StatusString			  = "status";
		private const string DirectionString		  = "direction";
		private const string LoopEnabledString		  = "loopenabled";		
		private const string NextString				  = "next";
		private const string CurrentString			  = "current";
		private const string VersionString			  = "version";
		private const string PreviousString			  = "previous";
		private const string TargetsAvailableString   = "targetsavailable";
		private const string StatusRollingCountString = "rollingcount";
		private const string NextVersionAvailableString = "nextversionavailable";
		private const string NextIsDummyString		  = "nextisdummy";
		private const string LockIDString			  = "lockid";
		private const string StatusCountString		  = "statuscount";
		private const string PlaylistStatusesString   = "PlaylistStatuses";
		private const string IsConnectedString		  = "isconnected";
		private const string LastUpdateString		  = "lastupdate";
		private const string ChannelString			  = "channel";

		private OperationStatus mStatus;
		private OperationDirection mDirection;
		private bool mLoopEnabled = false;
		/// <summary>
		/// The three indices are not set by the default constructor, so they start at 0.
		/// </summary>
		private int mCurrentIndex;
		private int mNextIndex;
		private int mPreviousIndex;
		/// <summary>
		/// Starts at 1 in the default constructor, and also when deserialized data lacks the
		/// version key; IncrementPlaylistVersion raises it by one.
		/// </summary>
		private int mPlaylistVersion;
		private bool mIsConnected;
		private DateTime mLastUpdate;
		/// <summary>
		/// The default constructor starts this as an empty ArrayList; GetObjectData skips it when
		/// null, so serialized data may lack it.
		/// </summary>
		private IList mPlaylistStatuses;
		private bool mTargetsAvailable;
		private int  mStatusRollingCount;
		private bool mIsNextDummy;
		private bool mNextVersionAvailable;
		private Guid mLockId;
		private int  mStatusCount;
		private int mChannel;

		public OperationState()
		{
			mStatus = OperationStatus.Idle;
			mDirection = OperationDirection.Forward;
			mLoopEnabled = false;
			mPlaylistVersion = 1;
			mStatusRollingCount = 0;
			mTargetsAvailable = false;
			mIsNextDummy = false;
			mNextVersionAvailable = false;
			mStatusCount = 0;
			mPlaylistStatuses = new ArrayList();
			mIsConnected = true;
			// Records construction time as local time from DateTime.Now, not UTC.
			mLastUpdate = DateTime.Now;
			mChannel = 0;
		}

		public int PlaylistVersion
		{
			get
			{
				return(mPlaylistVersion);
			}
			set
			{
				mPlaylistVersion = value;
			}
		}

		public OperationStatus Status
		{
			get
			{
				return(mStatus);
			}
			set
			{
				mStatus = value;
			}
		}

		public int Channel
		{
			get { return (mChannel); }
			set { mChannel = value; }
		}

		public OperationDirection Direction
		{
			get
			{
				return(mDirection);
			}
			set
			{
				mDirection = value;
			}
		}

		public bool LoopEnabled
		{
			get
			{
				return(mLoopEnabled);
			}
			set
			{
				mLoopEnabled = value;
			}
		}
		public int NextIndex
		{
			get
			{
				return(mNextIndex);
			}
			set
			{
				mNextIndex = value;
			}
		}

		public int CurrentIndex
		{
			get
			{
				return(mCurrentIndex);
			}
			set
			{
				mCurrentIndex = value;
			}
		}

		public int PreviousIndex
		{
			get
			{
				return(mPreviousIndex);
			}
			set
			{
				mPreviousIndex = value;
			}
		}
		#region ISerializable
		/// <summary>
		/// Keys are read by name, so their order here need not match GetObjectData. Enum values are
		/// read back as Int32 and cast. Every key except the item-status list and the version must
		/// be present, or GetInt32/GetValue throws.
		/// </summary>
		protected OperationState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			mStatus = (OperationStatus)info.GetInt32(StatusString);
			
			Direction = (OperationDirection)info.GetInt32(DirectionString);
			LoopEnabled = info.GetBoolean(LoopEnabledString);			
			NextIndex = info.GetInt32(NextString);
			CurrentIndex = info.GetInt32(CurrentString);
			PreviousIndex = info.GetInt32(PreviousString);
			


			TargetsAvailable = info.GetBoolean(TargetsAvailableString);
			StatusRollingCount = info.GetInt32(StatusRollingCountString);
			NextVersionAvailable = info.GetBoolean(NextVersionAvailableString);
			NextIsDummy = info.GetBoolean(NextIsDummyString);
			// LockID.GetType() on the not-yet-set field only supplies typeof(Guid) for the read.
			LockID = (Guid)info.GetValue(LockIDString,LockID.GetType() );
			IsConnected = info.GetBoolean( IsConnectedString );
			LastUpdate = (DateTime)info.GetValue( LastUpdateString, typeof(DateTime) );
			mChannel = info.GetInt32( ChannelString );
			
			StatusCount = info.GetInt32(StatusCountString);

			// mPlaylistStatuses is still null here, so it is first set to an empty list. That list
			// supplies the type for GetValue through ItemStatuses.GetType(), and it stays in place
			// if the key is missing or the read fails.
			try
			{
				if (mPlaylistStatuses == null)
					mPlaylistStatuses = new ArrayList();
				ItemStatuses = (IList)info.GetValue( PlaylistStatusesString, ItemStatuses.GetType());
			}
			catch(Exception)
			{
			}


			// Data without a version entry falls back to version 1, matching the default
			// constructor.
			try
			{
				mPlaylistVersion = info.GetInt32(VersionString);
			}
			catch(Exception)
			{
				mPlaylistVersion = 1;
			}
		}

		/// <summary>
		/// Writes every field under its key, storing Status and Direction as enum values. The
		/// item-status list is written with its runtime type, and only when it is non-null.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue(StatusString, this.Status);
			info.AddValue(DirectionString, Direction);
			info.AddValue(LoopEnabledString, LoopEnabled);
			info.AddValue(NextString, NextIndex);
			info.AddValue(CurrentString, CurrentIndex);
			info.AddValue(PreviousString, PreviousIndex);
			info.AddValue(VersionString, PlaylistVersion);
			info.AddValue(TargetsAvailableString, TargetsAvailable);
			info.AddValue(StatusRollingCountString, StatusRollingCount);
			info.AddValue(NextVersionAvailableString, NextVersionAvailable);
			info.AddValue(NextIsDummyString, NextIsDummy);
			info.AddValue(LockIDString, LockID, LockID.GetType() );
			info.AddValue(StatusCountString, StatusCount);
			info.AddValue( IsConnectedString, IsConnected );
			info.AddValue( LastUpdateString, LastUpdate );
			info.AddValue( ChannelString, mChannel );
			if( ItemStatuses != null )
				info.AddValue( PlaylistStatusesString, ItemStatuses, ItemStatuses.GetType() );
		}

		#endregion
		#region Access
		public bool IsConnected
		{
			get { return (mIsConnected); }
			set { mIsConnected = value; }
		}
		public DateTime LastUpdate
		{
			get { return (mLastUpdate); }
			set { mLastUpdate = value; }
		}
		public bool TargetsAvailable
		{
			get
			{
				return(mTargetsAvailable);
			}
			set
			{
				mTargetsAvailable = value;
			}
		}

		public int StatusRollingCount
		{
			get
			{
				return(mStatusRollingCount);
			}
			set
			{
				mStatusRollingCount = value;
			}
		}

		public bool NextVersionAvailable
		{
			get
			{
				return(mNextVersionAvailable);
			}
			set
			{
				mNextVersionAvailable = value;
			}
		}

		public bool NextIsDummy{ 
			get
			{
				return(mIsNextDummy); 
			}
			set
			{
				mIsNextDummy = value;
			}
		}
		public Guid LockID
		{
			get
			{
				return(mLockId);
			}
			set
			{
				mLockId = value;
			}
		}

		public IList ItemStatuses
		{
			get
			{
				return(mPlaylistStatuses);
			}
			set
			{
				mPlaylistStatuses = value;
			}
		}

		public int StatusCount
		{
			get
			{
				return(mStatusCount);
			}
			set
			{
				mStatusCount = value;
			}

		}

		#endregion

		#region IPlaylistModification Members

		/// <summary>
		/// No lock is taken here; callers sharing an instance across threads have to coordinate the
		/// increment themselves.
		/// </summary>
		public void IncrementStatusRollingCount()
		{
			mStatusRollingCount++;
		}

		public void IncrementPlaylistVersion()
		{
			mPlaylistVersion++;
		}

		#endregion

	}
}
