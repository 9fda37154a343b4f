/*
 * Tracks per-item status for one playlist position: a Location plus a synchronized hashtable of
 * StatusCollection objects keyed by collection id. Each new instance starts from clones of the
 * shared default collections. The static CreateStatusList builds one status per playlist item,
 * carrying that item's index. GetStatusCollection and PlaylistItemStatusCollections return clones,
 * while UpdateStatus, GetStatus and the take-stage accessors work on the stored collections.
 * Serialization writes a plain copy of the table and the location, and equality compares the
 * location and every collection.
 */
using System;
using System.Collections;
using Renlerix.Asset;
using Renlerix.Status;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Status for an item in a playlist. 
	/// </summary>
	[Serializable]
	public class PlaylistItemStatus : System.Runtime.Serialization.ISerializable , ICloneable
	{
		#region constants
		public const string PlaylistStatusID = "64647AA5-5B41-43cd-8F30-9926A54E466D";
		public const string CurrentID = "ECAF2072-B8A9-446f-95B7-362317BF8257";
		public const string PlaylistStatusCollectionID = "C9593E09-0AFF-480f-A810-3B1B03376D54";

		public const string PlaylistItemName = "itemname";
		public const string LocationName = "locationname";
		#endregion

		/// <summary>
		/// Shared status definitions built once in the static constructor; both use the playlist
		/// status type id, each with its own second id.
		/// </summary>
		public static readonly IStatus NextItemStatus;
		public static readonly IStatus CurrentItemStatus;

		/// <summary>
		/// Template for the playlist-position collection; each instance stores its own clone, not
		/// this object.
		/// </summary>
		private static readonly StatusCollection PlaylistStatusCollection;

		private Hashtable mStatusCollections;
		private Location mLocation;

		static PlaylistItemStatus()
		{
			CurrentItemStatus = new BasicStatus(PlaylistStatusID, CurrentID);

			CurrentItemStatus.Name = "Current Item";
			CurrentItemStatus.Description = "Item currently being executed by the playlist";

			NextItemStatus = new BasicStatus(PlaylistStatusID, "380E84BB-8AEB-4190-95EE-DCB2E464AD31");
			NextItemStatus.Name = "Next Item";
			NextItemStatus.Description = "Next item for playlist execution";

			PlaylistStatusCollection = new StatusCollection(PlaylistStatusCollectionID);
			PlaylistStatusCollection.Name = "Playlist Position";
		}

		/// <summary>
		/// Returns an empty array for a null playlist. Otherwise it returns one status per item in
		/// enumeration order, with the enumeration position as the index; for example, the third
		/// item gets index 2. The array is sized from NumItems, so that count must match the number
		/// of PlaylistItems enumerated.
		/// </summary>
		public static IList CreateStatusList(IPlaylist thePlaylist)
		{
			if( thePlaylist == null )
				return (new PlaylistItemStatus[0]);

			PlaylistItemStatus[] aStatuses = new PlaylistItemStatus[thePlaylist.NumItems];
			PlaylistItemStatus aPlaylistStatus = null;
			int aIndex=0;
			foreach(IPlaylistItem aItem in thePlaylist.PlaylistItems)
			{
				aPlaylistStatus = new PlaylistItemStatus(new Location(thePlaylist.ID, aItem.ID, aIndex));
				aStatuses[aIndex] = aPlaylistStatus;
				++aIndex;
			}

			return (aStatuses);
		}

		/// <summary>
		/// The collections are filled before mLocation is set, and the location reference is stored
		/// as given.
		/// </summary>
		public PlaylistItemStatus(Location playlistItemLocation)
		{
			mStatusCollections = Hashtable.Synchronized(new Hashtable());
			AddDefaultStatusCollections();
			mLocation = playlistItemLocation;
		}

		private void AddDefaultStatusCollections()
		{
			// Stored entries are the results of Clone(), so the shared templates are not the
			// objects kept in this table.
			lock(mStatusCollections.SyncRoot)
			{
				mStatusCollections[PlaylistStatusCollection.ID] = PlaylistStatusCollection.Clone();
				mStatusCollections[TakeStage.CurrentTakeStageCollection.ID] = TakeStage.CurrentTakeStageCollection.Clone();
				mStatusCollections[TakeStage.NextTakeStageCollection.ID] = TakeStage.NextTakeStageCollection.Clone();
				mStatusCollections[PlaylistItemState.ItemStatusCollection.ID] = PlaylistItemState.ItemStatusCollection.Clone();
				mStatusCollections[AssetStatus.AssetStatusCollection.ID] = AssetStatus.AssetStatusCollection.Clone();
				mStatusCollections[OutputState.OutputStateStatusCollection.ID] = OutputState.OutputStateStatusCollection.Clone();
			}
		}

		/// <summary>
		/// Copy constructor: it starts with default collections for the same Location instance,
		/// then replaces or adds each collection of the source. PlaylistItemStatusCollections
		/// already returns StatusCollection.Clone() results, so no extra cloning happens here.
		/// </summary>
		public PlaylistItemStatus(PlaylistItemStatus theStatus) : this(theStatus.Location)
		{
			foreach(StatusCollection aClonedCollection in theStatus.PlaylistItemStatusCollections)
			{
				mStatusCollections[aClonedCollection.ID] = aClonedCollection;
			}
		}
		
		/// <summary>
		/// If ClearStatus removed the item-state collection, the `as` cast yields null and this
		/// getter throws NullReferenceException.
		/// </summary>
		public IStatus ItemStateStatus
		{
			get
			{
				return((mStatusCollections[PlaylistItemState.ItemStatusCollection.ID] as StatusCollection).GetStatus(PlaylistItemState.PlaylistItemStatusTypeID));
			}
		}

		public TakeStage NextTakeStage
		{
			get
			{
				return((mStatusCollections[TakeStage.NextTakeStageCollection.ID] as StatusCollection).GetStatus(TakeStage.TakeActionTypeID) as TakeStage);
			}
		}

		public TakeStage CurrentTakeStage
		{
			get
			{
				return((mStatusCollections[TakeStage.CurrentTakeStageCollection.ID] as StatusCollection).GetStatus(TakeStage.TakeActionTypeID) as TakeStage);
			}
		}

		public int StatusCollectionCount
		{
			get { return(mStatusCollections.Values.Count); }
		}

		/// <summary>
		/// Snapshot taken under the table lock: an array of clones in hashtable order, so changing
		/// the result leaves this item's stored collections as they were.
		/// </summary>
		public IList PlaylistItemStatusCollections
		{
			get
			{
				StatusCollection[] retval;
				lock (mStatusCollections.SyncRoot)
				{
					retval = new StatusCollection[mStatusCollections.Count];
					int i=0;
					foreach (StatusCollection aCollection in mStatusCollections.Values)
					{
						retval[i] = aCollection.Clone() as StatusCollection;
						++i;
					}
				}
				return(retval);
			}
		}

		/// <summary>
		/// True when the asset collection is missing or holds any status; false only when it exists
		/// and is empty. A missing key yields null from the Hashtable indexer rather than throwing.
		/// </summary>
		public bool IsDeficient
		{
			get
			{
				if (mStatusCollections[AssetStatus.AssetStatusCollection.ID] == null)
					return(true);

				return(!(((StatusCollection)mStatusCollections[AssetStatus.AssetStatusCollection.ID]).Count == 0));
			}
		}

		public Location Location
		{
			get
			{ 
				return(mLocation);
			}
		}

		/// <summary>
		/// Returns a clone, or null when no collection has that id.
		/// </summary>
		public StatusCollection GetStatusCollection( string statusCollectionID )
		{
			StatusCollection aCollection = GetStatusCollectionRef(statusCollectionID);
			if (aCollection != null)
				aCollection = aCollection.Clone() as StatusCollection;
			return(aCollection);
		}

		/// <summary>
		/// Get a reference to the status collection.  This reference cannot be stored for anything.
		/// </summary>
		/// <param name="statusCollectionID"></param>
		/// <returns></returns>
		protected StatusCollection GetStatusCollectionRef( string statusCollectionID )
		{
			return(mStatusCollections[statusCollectionID] as StatusCollection);
		}

		/// <summary>
		/// Returns true when stored state changed. A null newStatus replaces the collection with an
		/// empty one, and it reports a change only if the old collection held statuses. Otherwise a
		/// missing collection is created and the status is added, unless the collection already
		/// holds just one status of that type with the same ToString text. For example, re-sending
		/// an identical sole status returns false.
		/// </summary>
		public bool UpdateStatus( string statusCollectionID, IStatus newStatus )
		{
			lock(mStatusCollections.SyncRoot)
			{
				bool retval = false;
				StatusCollection aExistingCollection = GetStatusCollectionRef(statusCollectionID);

				bool doesCollectionExist = (aExistingCollection != null);
				bool doesCollectionContainStatuses = doesCollectionExist && (aExistingCollection.Count > 0);
				// A null status means clear: the collection is replaced by an empty one even when
				// it already existed.
				if ((!doesCollectionExist) || (newStatus==null) )
				{
					aExistingCollection = new StatusCollection( statusCollectionID );
					mStatusCollections[statusCollectionID] = aExistingCollection;
				}
			
				if ((newStatus==null) && (!doesCollectionContainStatuses) )
					retval = true;

				if (newStatus != null)
				{
					IStatus aExistingStatus = aExistingCollection.GetStatus( newStatus.StatusTypeID );

					// Because of the Count == 1 test, a matching status in a collection that also
					// holds other statuses still goes to AddStatus.
					if ( (aExistingStatus != null) &&
						 (aExistingStatus.ToString() == newStatus.ToString()) &&
						 (aExistingCollection.Count == 1))
					{
						retval = true;
					}
					
					if (retval == false)
						aExistingCollection.AddStatus( newStatus );
				}

				return(retval == false);
			}
		}

		/// <summary>
		/// Get an immutable copy a status for this item
		/// </summary>
		/// <param name="statusCollectionID"></param>
		/// <param name="statusTypeID"></param>
		/// <returns></returns>
		public IStatus GetStatus( string statusCollectionID, string statusTypeID )
		{
			lock(mStatusCollections.SyncRoot)
			{
				StatusCollection aCollection = GetStatusCollectionRef(statusCollectionID);
				if (aCollection != null)
				{
					return(aCollection.GetStatus(statusTypeID));
				}

				return(null);
			}
		}

		/// <summary>
		/// Does nothing when no collection has that id; ClearStatus on the collection is called
		/// without taking the table lock.
		/// </summary>
		public void ResetItemStatus( string statusCollectionID, string statusTypeToReset )
		{
			StatusCollection aStatusCollection = GetStatusCollectionRef(statusCollectionID);
			if (aStatusCollection != null)
			{
				aStatusCollection.ClearStatus(statusTypeToReset);
			}
		}

		/// <summary>
		/// Restores the default clones and drops any collections added by UpdateStatus.
		/// </summary>
		public void ClearAllStatuses()
		{
			lock(mStatusCollections.SyncRoot)
			{
				mStatusCollections.Clear();
				AddDefaultStatusCollections();
			}
		}

		/// <summary>
		/// Removes the collection entirely, so later lookups of that id return null. If the asset
		/// collection is removed this way, IsDeficient reports true.
		/// </summary>
		public void ClearStatus(string statusCollectionID)
		{
			mStatusCollections.Remove(statusCollectionID);
		}

		/// <summary>
		/// Equal when the locations match, the collection counts match, and each of this item's
		/// collections has an equal collection under the same id in the other. The other item's
		/// collections are compared through clones.
		/// </summary>
		public override bool Equals(object o)
		{
			PlaylistItemStatus aStatus = o as PlaylistItemStatus;
			if (aStatus == null)
				return(false);

			if (!aStatus.Location.Equals(this.Location))
				return(false);

			StatusCollection aOtherStatusCollection = null;
			if (aStatus.StatusCollectionCount != StatusCollectionCount)
				return(false);

			foreach (StatusCollection aMyStatusCollection in mStatusCollections.Values)
			{
				aOtherStatusCollection = aStatus.GetStatusCollection(aMyStatusCollection.ID);
				if (aOtherStatusCollection == null)
					return(false);
				if (!aOtherStatusCollection.Equals(aMyStatusCollection))
					return(false);
			}
			
			return (true);
		}

		#region ISerializable Members

		/// <summary>
		/// A plain copy of the hashtable is serialized (Mono can't serialize the Synchronized
		/// wrapper), and it is wrapped again here.
		/// </summary>
		protected PlaylistItemStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			mStatusCollections = Hashtable.Synchronized(info.GetValue(PlaylistItemName, typeof(Hashtable)) as Hashtable);				
			mLocation = info.GetValue( LocationName, typeof(Location)) as Location;
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// new Hashtable(...) copies the entries into an unwrapped table; the collection
			// objects themselves are the same ones held by the live table.
			info.AddValue(PlaylistItemName, new Hashtable(mStatusCollections));
			info.AddValue(LocationName, this.Location );
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Same as the copy constructor: the same Location object with cloned collections.
		/// </summary>
		public object Clone()
		{
			return( new PlaylistItemStatus( this ));
		}

		#endregion
	}
}
