using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Renlerix;
using Renlerix.Asset;
using Renlerix.Command;
using Renlerix.Communications;
using Renlerix.Target;
using Renlerix.Utility.Options;
using Renlerix.Lyric.Playlist;
using Renlerix.Isq.Shared;
using Renlerix.Isq.Utilities.Logging;

namespace Renlerix.Playlist
{
	[System.Serializable, XmlRoot("PlaylistXML", IsNullable=false)]
	public class Playlist : BaseObjectDefinerWithOptions, IPlaylist, System.Collections.IEnumerable, ISerializable
	{
	
		
		public static readonly Guid sEffectsListGuid = new Guid("ED4377FC-5BDF-11DC-BAA9-327355D89593");
		
		#region Constructors

		/// <summary>
		/// Chains to the main constructor with the shared playlist service definer, so both
		/// constructors start with the same empty collections and the same default options.
		/// </summary>
		public Playlist(string id, IServiceDefiner service)
			: base(id, service)
		{
			// The items list and both lookup tables are wrapped as synchronized. Callers also lock
			// their SyncRoot around multi-step reads and writes, because single calls alone do not
			// keep a scan and a later write consistent.
			mPlaylistItems = ArrayList.Synchronized( new ArrayList() );
			mTargets = Hashtable.Synchronized( new Hashtable() );
			mTriggers = Hashtable.Synchronized( new Hashtable() );
			// Selects which option collection type this playlist's options are built from.
			OptionCollectionType = PlaylistUtility.PlaylistType;
			m_DeviceChannelMap = new NameValueCollection();

			//Add in hardcoded options for the Playlist Option Collection just in case something 
			//went wrong in the option provider. This should protect us from encountering NPEs from
			//from options that we would expect to be there. The hardcode values will be overwritten 
			//if something got found in the xml file if one was found and deserialized.
			AddHardcodedOptionsIntoOptionCollection();
		}

		public Playlist(string id)
			:this(id, PlaylistUtility.PlaylistServiceDefiner)
		{

		}

		#endregion
		
		#region Hardcoded Options
		/// <summary>
		/// Adds the effects list option only if no option with sEffectsListGuid already exists. An
		/// option set supplied earlier is kept, and calling this twice adds nothing.
		/// </summary>
		public void AddHardcodedOptionsIntoOptionCollection()
		{
			if (!OptionCollection.OptionExists(sEffectsListGuid))
			{
				System.Collections.Hashtable labelValueHash = new Hashtable();
				System.Collections.ArrayList stringValueList = new ArrayList();

				stringValueList.Add("None");
				stringValueList.Add("Dissolve");
				stringValueList.Add("Hinge");
				stringValueList.Add("Page Turn");
				stringValueList.Add("Push");
				stringValueList.Add("Sqz-In");
				stringValueList.Add("Sqz-Out");
				stringValueList.Add("Wipe");

				// The same list is passed as both the labels and the values, so each effect's
				// stored value equals its display text.
				StringListOption EffectsList = new StringListOption(stringValueList, stringValueList);
				EffectsList.OptionId = sEffectsListGuid;
				EffectsList.Name = "EffectsList";

				OptionCollection.AddOption(EffectsList);
			}
		}

		#endregion 

		#region Properties

   		/// <summary>
  		/// Gets the collection of IPlaylistItem items.
   		/// </summary>
    	[XmlArrayItem("LyricPlaylistItem", typeof(LyricPlaylistItem) ), XmlArray("PlaylistItems")]
		public IList PlaylistItems
		{
			// Returns a snapshot array rather than the live list. Changes to the returned array
			// never reach the playlist.
			get 
			{
				IPlaylistItem[] pls = new IPlaylistItem[mPlaylistItems.Count];
				mPlaylistItems.CopyTo(pls);
				return pls;
			}
			// Appends rather than replaces. The XML deserializer relies on this when it fills the
			// items, and a second assignment adds the items again.
			set
			{
				mPlaylistItems.AddRange(value);
			}
		}

		/// <summary>
		/// Unlike PlaylistItems, this exposes the live list. Subclasses that change it directly
		/// need to take its SyncRoot lock.
		/// </summary>
		protected IList RefPlaylist
		{
			get 
			{
				return mPlaylistItems;
			}
		}

		/// <summary>
		/// Gets the number of items in this playlist
		/// </summary>
		public int NumItems
		{
			get
			{
				return this.mPlaylistItems.Count;
			}
		}

		/// <summary>
		/// Gets the collection of available targets
		/// </summary>
		public ICollection Targets
		{
			get
			{
				// Both constructors create the table, so it is null only for an object built
				// without either.
				if (mTargets != null)
					return mTargets.Values;

				return null;
			}
		}

		/// <summary>
		/// Gets the collection of available triggers
		/// </summary>
		public ICollection Triggers
		{
			get
			{
				return mTriggers.Values;
			}
		}

		#endregion

		#region Playlist Item
		/// <summary>
		/// Adds a collection of IPlayableItem objects to this playlist.
		/// </summary>
		/// <param name="theItems">The collection of IPlayableItems object to be added to this playlist.</param>
		public void AddItems(IList theItems)
		{
			// Each element must be an IPlayableItem. Each goes through AddItem, so it gets a new
			// playlist item ID and a matching target.
			foreach (IPlayableItem item in theItems)
				AddItem(item);
		}

		/// <summary>
		/// Removes an item from the playlist
		/// </summary>
		/// <param name="theItem">The item to be removed</param>
		public void RemoveItem(IPlaylistItem theItem)
		{
			//Note - If we find ourselves removing a lot of items, we may need to
			//make this method smarter. a)Compare with the playlist item IDs, not the object references.
			//b) Take advantage of SortedList, where removing at index is more efficient.	

			// #CL# 19317 11/23/10 #CL#
			// Fix potential duplicate playlist issue by using IndexOf and
			// modifying everything for RemoveItem(theItem, index) call
			int index = mPlaylistItems.IndexOf(theItem);

			if (CheckValidIndex(theItem, index))
			{
				lock (mPlaylistItems.SyncRoot)
				{
					mPlaylistItems.RemoveAt(index);
				}
			}
		}

		public bool CheckValidIndex(IPlaylistItem theItem, int IndexOfItem)
		{
			// A null item or a negative index (IndexOf's not-found result) means there is nothing
			// to remove.
			if (theItem == null || IndexOfItem < 0 || IndexOfItem > mPlaylistItems.Count)
				return false;

			return true;
		}

		/// <summary>
		/// The Index argument is not used. The position always comes from IndexOf, so the first
		/// occurrence of the item is removed.
		/// </summary>
		public void RemoveItem(IPlaylistItem theItem, int Index)
		{
			// #CL# 19317 11/23/10 #CL#
			// Fix potential duplicate playlist issue by finding the true 
			// index found by the IndexOf
			int index = mPlaylistItems.IndexOf(theItem);

			if (CheckValidIndex(theItem, index))
			{
				lock (mPlaylistItems.SyncRoot)
				{
					mPlaylistItems.RemoveAt(index);
				}
			}
		}
		
		/// <summary>
		/// Moves an item in the playlist from one index to another.
		/// </summary>
		/// <param name="theItem">The playlist item being moved.</param>
		/// <param name="startingIndex">The starting index of the playlist item to move.</param> This index should be the location of theItem param.
		/// <param name="endIndex">The destination index of the playlist item being moved.</param>
		public void MoveItem(IPlaylistItem theItem, int startingIndex, int endIndex)
		{
			// #CL# 19317 11/23/10 #CL#
			// Fix potential duplicate playlist issue by finding the true 
			// index found by the IndexOf and modifying everything 
			// to use the new variable
			int itemIndexOf = mPlaylistItems.IndexOf(theItem);

			if(itemIndexOf == startingIndex)
				RemoveItem(theItem, startingIndex);

			//Now adjust the end index to its valid endpoints.
			if(ValidateIndex(theItem, ref endIndex))
			{
				//Add the item to its destination.
				AddItem(theItem, endIndex);
			}
		}

		/// <summary>
		/// Returns how many entries matched an existing item. IDs not in this playlist are ignored,
		/// so the result can be less than the dictionary size.
		/// </summary>
		public long UpdateItemsOptions(Dictionary<string, OptionCollection> theNewItemsOptions)
		{
			long count = 0;

			//Get the items already in the playlist.
			Dictionary<string, PlaylistMediaItem> Items = GetItemsByID();

			PlaylistMediaItem playlistMediaItem;

			foreach( KeyValuePair<string, OptionCollection> itemOptions in theNewItemsOptions)
			{
				//If the item already exists,
				if(Items.TryGetValue(itemOptions.Key, out playlistMediaItem))
				{
					//Update the playlist item options at the
					//reference level.
					playlistMediaItem.OptionCollection = itemOptions.Value;

					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Carries option sets over from theOldList for items whose ID exists in both lists.
		/// Returns the IDs that still need options supplied. theOldList must be a Playlist, or the
		/// cast throws.
		/// </summary>
		public List<string> CopyItemOptions(IPlaylist theOldList)
		{
			List<string> newItems = new List<string>(10);

			//Get all the playlistitems in the current list.
			Dictionary<string, IPlaylistItem> Items = GetItemsByID(true);
			
			//Get all the playlist items in the old list that we want
			//to copy the options from.
			Dictionary<string, IPlaylistItem> oldItems = ((Playlist)theOldList).GetItemsByID(true);

			IPlaylistItem currentPlaylistItem;
			IPlaylistItem savedPlaylistItem;
			IPlaylistItem savedNewItem;
			foreach(KeyValuePair<string, IPlaylistItem> item in Items)
			{
				currentPlaylistItem = item.Value;
				
				if(oldItems.TryGetValue(item.Key, out savedPlaylistItem))
				{
					savedNewItem = item.Value;
					//Is this a new item?
					if(savedPlaylistItem.OptionCollection == null || 
					savedPlaylistItem.OptionCollection.Count == 0 ||
					savedNewItem.NeedsUpdate ||
					savedPlaylistItem is StubPlaylistItem)
					{
						newItems.Add(item.Key);
						continue;
					}
					
					//Update the current playlist items option collection
					//with the one in the old playlist list.
					currentPlaylistItem.ReplaceOptionCollection(savedPlaylistItem.OptionCollection);
				}
				else
				{
					//If the save item didn't exist in the old list,
					//we don't have to update it.
					newItems.Add(item.Key);
				}
			}

			return newItems;
		}

		/// <summary>
		/// IDs not found in this playlist are left out of the result, so the result can be smaller
		/// than theIDs.
		/// </summary>
		public Dictionary<string, OptionCollection> GetItemsOptions(List<string> theIDs)
		{
			
			Dictionary<string, OptionCollection> options = new Dictionary<string, OptionCollection>(theIDs.Count);

			//Fetch the items as a Key=Value Pair with the PlaylistItemID as the key and the object as the Value.
			Dictionary<string,PlaylistMediaItem> Items = GetItemsByID();

			//If no items were found for this playlist, return nothing.
			if(Items.Count == 0)
				return options;
			
			PlaylistMediaItem item;
			foreach (string id in theIDs)
			{
				if(Items.TryGetValue(id, out item))
				{
					options.Add(id, item.OptionCollection);
				}
			}

			return options;
		}

		/// <summary>
		/// Every element must be a PlaylistMediaItem with a unique ID. The map is built under the
		/// list lock, so it reflects one consistent state.
		/// </summary>
		private Dictionary<string,PlaylistMediaItem> GetItemsByID()
		{
			lock(mPlaylistItems.SyncRoot)
			{
				Dictionary<string, PlaylistMediaItem> Items = new Dictionary<string, PlaylistMediaItem>(mPlaylistItems.Count);
				for(int i=0; i< mPlaylistItems.Count; i++)
				{
					PlaylistMediaItem pi =mPlaylistItems[i] as PlaylistMediaItem;
					Items.Add(pi.ID, pi);
				}
				return Items;
			}
		}

		/// <summary>
		/// Returns null when MakeIPlaylistItems is false. Callers in this class always pass true.
		/// </summary>
		private Dictionary<string,IPlaylistItem> GetItemsByID(bool MakeIPlaylistItems)
		{
			if(MakeIPlaylistItems)
			{
				lock(mPlaylistItems.SyncRoot)
				{
					Dictionary<string, IPlaylistItem> Items = new Dictionary<string, IPlaylistItem>(mPlaylistItems.Count);
					for(int i=0; i< mPlaylistItems.Count; i++)
					{
						IPlaylistItem pi =mPlaylistItems[i] as IPlaylistItem;
						Items.Add(pi.ID, pi);
					}
					return Items;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Finds a playlist item given its playable item. 
		/// 
		/// WARNING: If there are multiple instances of the item in the playlist, it will
		///			 return the first instance found only.
		///			 
		/// Recommendation: Use Find item by its specific IDs.
		/// </summary>
		/// <param name="theItem">A playable item</param>
		/// <returns>the playlist item</returns>
		public IPlaylistItem FindItem(IPlayableItem theItem)
		{
			// The lock is re-entrant, so the nested lock in GetIndex on the same SyncRoot does not
			// block.
			lock (mPlaylistItems.SyncRoot)
			{
				int index = GetIndex(theItem);
				
				if (index<0)
					return null;
				
				return mPlaylistItems[index] as IPlaylistItem;
			}
		}


		public IPlaylistItem FindItemByID(string playlistItemID)
		{
			// The index and the item are read under separate locks. A concurrent change between
			// the two can shift the item, and the indexer then returns null or a different item.
			int index = GetIndex(playlistItemID);

			if (index < 0)
			{
				return null;
			}

			return this[index];
		}

		/// <summary>
		/// Finds the locations of all items with the given base name.
		/// </summary>
		/// <param name="BaseName">Name to match (minus number added to end)</param>
		// #CL# 19332 12/02/10 #CL#
		// Clean up the namespace for Location
		public IList<Location> FindItemsByBaseName(string BaseName)
		{
			// Matches BaseObjectName exactly. An empty result array is returned when nothing
			// matches, never null.
			Location[] aList = null;

			lock (mPlaylistItems.SyncRoot)
			{
				ArrayList items = new ArrayList();
				foreach (IPlaylistItem theItem in mPlaylistItems)
					if (theItem.BaseObjectName == BaseName)
						items.Add(theItem);

				// #CL# 19332 12/02/10 #CL#
				// Clean up the namespace for Location AGAIN
				aList = new Location[items.Count];
				int i = 0;
				foreach (IPlaylistItem item in items)
				{
					// Each Location is looked up again by item ID. With duplicate IDs, all entries
					// point to the first position.
					Location location = FindItem(item);
					aList[i++] = location;
				}
			}
			return aList;
		}
		
		/// <summary>
		/// Finds the playlist items given their story and asset ids. 
		/// </summary>
		/// <param name="storyId">The story id</param>
		/// <param name="classId">The asset id</param>
		/// <returns>the playlist items found that match the story and asset id</returns>
		public List<IPlaylistItem> FindItemByStoryAndClass(string storyId, string classId)
		{
			List<IPlaylistItem> aList = new List<IPlaylistItem>();

			// This scan takes no lock, unlike the other lookups. A concurrent change to the list
			// during enumeration throws InvalidOperationException.
			foreach (IPlaylistItem theItem in mPlaylistItems)
			{
				if (theItem.ItemClass == classId && theItem.StoryId == storyId)
				{
					aList.Add(theItem);
				}
			}

			return aList;
		}

		/// <summary>
		/// Gets the index if the theItem playlist item from the perspective of the playlist item
		/// and the playable item that it contains.
		/// </summary>
		/// <param name="theItem">The playable item within the playlist item to find.</param>
		/// <returns>The playlist location of the playable item nest in the playlist item</returns>
		public int GetIndex(IPlayableItem theItem)
		{
			// Compares the IDs of the contained playable items. Items that are not
			// IPlaylistMediaItem are skipped.
			if(theItem == null)
				return -1;
			
			lock (mPlaylistItems.SyncRoot)
			{
				//Iterate over this container and look for a match to theItem
				for(int i = 0; i < mPlaylistItems.Count; ++i)
				{
					IPlaylistMediaItem pi = mPlaylistItems[i] as IPlaylistMediaItem;
					if (pi != null && pi.PlayableItem.ID == theItem.ID)
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Get the playlist location for the the given playlist item.
		/// </summary>
		/// <param name="playlistItem"></param>
		/// <returns></returns>
		public Location FindItem(IPlaylistItem playlistItem)
		{
			if (playlistItem == null)
				return Location.NoIndexPrototype;

			return FindItem(playlistItem.ID);
		}

		public Location FindItem(string theItemID)
		{
			// If the ID is not found, the location carries index -1.
			return new Location(ID, theItemID, GetIndex(theItemID));
		}

		public int GetIndex(IPlaylistItem theItem)
		{
			if (theItem == null)
				return -1;

			return  GetIndex(theItem.ID);
		}

		/// <summary>
		/// Given the id of a playlist item, return its index in the list
		/// </summary>
		/// <param name="playlistItemID">The id of the playlist item</param>
		/// <returns>the index of the item with the given id, or -1 if it does not exist</returns>
		public int GetIndex(string playlistItemID)
		{
			//Retrieve the lock first then check index
			lock (mPlaylistItems.SyncRoot)
			{
				//Iterate over this container and look for a match to theItem
				for (int i = 0; i < mPlaylistItems.Count; ++i)
				{
					IPlaylistItem pi = mPlaylistItems[i] as IPlaylistItem;
					if (pi != null && pi.ID == playlistItemID)
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Will cause the playlist to create a playlist item, adding it to the bottom of the play list.
		/// It will return the newly created playlist item.
		/// </summary>
		/// <param name="theItem"></param>
		/// <returns>the newly created playlist item</returns>
		public IPlaylistItem AddItem(IPlayableItem theItem)
		{
			// Assume that we'll find only one target with the correct MediaTypes.
			TargetDefiner targetDefiner = null;

			lock( mTargets.SyncRoot )
			{
				foreach( TargetDefiner target in Targets )
				{
					if (target.MediaTypes.ValidType(theItem.MediaTypes))
					{
						targetDefiner = target;
						break;
					}
				}
			}

			{
				// Create the matching kind of IPlaylistItem based on this item.
				PlaylistMediaItem newPlaylistItem = new PlaylistMediaItem(theItem, Guid.NewGuid().ToString());
				if( targetDefiner != null )
				{
					newPlaylistItem.ChangeTarget(targetDefiner);
				}
				
				// Because the ID is new, UpdateItem always appends this item at the end of the
				// list.
				return UpdateItem(newPlaylistItem);
			}
		}
		
		/// <summary>
		/// Adds this playlist item to the playlist at the specified index
		/// </summary>
		/// <param name="TheItem"></param>
		/// <param name="Index"></param>
		/// <returns></returns>
		public IPlaylistItem AddItem(IPlaylistItem TheItem, int Index)
		{
		    //Validate the input index to see if items would
			//actually be added to playlist.
			if(ValidateIndex(TheItem, ref Index))
			{
				//Add the playlist item to the playlsit
				mPlaylistItems.Insert(Index, TheItem);
			
				return TheItem;
			}

			return null;
		}

		/// <summary>
		/// Validates whether or not it is ok to insert an IPlaylistItem 
		/// given an Index to insert the item at. This method
		/// will return true if the Index is within range of the
		/// current playlist item list. If out of range, then this method will clamp the
		/// index value to minimum/maximum playlist item list allowable range
		/// and return true. Returns false if the TheItem is invalid.
		/// </summary>
		/// <param name="TheItem">The IPlaylistItem to be insert into the playlist item list.</param>
		/// <param name="Index">The index at which TheItem is to be inserted.</param>
		/// <returns>functional success</returns>
		private bool ValidateIndex(IPlaylistItem TheItem, ref int Index)
		{
			if(TheItem != null)
			{
				//Bounds Check & correct out-of-bounds requests.
			if(Index >= 0 && Index < mPlaylistItems.Count) {
					return true;
			}
				//if less than minimum index, correct to minimum index
				else if(Index < 0)
				{
					Index = 0;
					return true;
				}
				//if greater than # of items, correct to the # of items
				else if(Index >= mPlaylistItems.Count)
				{
					Index = mPlaylistItems.Count;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Upserts by playlist item ID: it replaces the first match in place or appends at the end.
		/// The item's target is then registered with the playlist.
		/// </summary>
		public IPlaylistItem UpdateItem(IPlaylistItem theItem)
		{
			lock (mPlaylistItems.SyncRoot)
			{
				int index = GetIndex(theItem);
				if (index < 0)
				{
					mPlaylistItems.Add(theItem);
				}
				else
				{
					mPlaylistItems[index] = theItem;
				}
			}

			// Update target list
			if (theItem.Target != null)
			{
				AddTarget(theItem.Target.TargetDefiner);
			}
			return theItem;
		}

		#endregion Playlist Item

		public void RemoveItems(IList theItems)
		{
		}

		#region Utility Methods
		
		/// <summary>
		/// Adds a target to this playlist
		/// </summary>
		/// <param name="theTarget"></param>
		public void AddTarget( TargetDefiner theTarget )
		{
			//Check to see if targets were initialized before continuing.
			if(mTargets != null)
			{
				lock(mTargets.SyncRoot)
				{
					// The first definer registered for an ID wins, and later ones with the same ID
					// are ignored.
					if( !mTargets.Contains(theTarget.ID) )
					{
						mTargets[theTarget.ID] = theTarget;
					}
				}
			}
			else
			{
				// Re-creates both tables if they are missing; a target added here drops any
				// triggers already held.
				mTargets = Hashtable.Synchronized(new Hashtable());
				mTriggers = Hashtable.Synchronized(new Hashtable());
				mTargets.Add( theTarget.ID, theTarget);
			}
		}

		/// <summary>
		/// Adds a trigger to this playlist
		/// </summary>
		/// <param name="theTrigger"></param>
		public void AddTrigger( TriggerDefiner theTrigger )
		{
			lock( mTriggers.SyncRoot )
			{
				// Triggers are stored wrapped in PlaylistTrigger, keyed by the definer's ID. The
				// first one registered wins.
				if( !mTriggers.Contains(theTrigger.ID) )
				{
					mTriggers[theTrigger.ID] = new PlaylistTrigger(theTrigger);
				}
			}
		}

		/// <summary>
		/// Converts a playlist to an arraylist of optioncollections.
		/// </summary>
		/// <returns></returns>
		public IList PlaylistAsOptionCollectionList()
		{
			ArrayList ocs = new ArrayList();

			//Make a copy since we cam from a different thread.
			ArrayList arrayListPlaylistItems = mPlaylistItems.Clone() as ArrayList;

			foreach (IPlaylistItem item in arrayListPlaylistItems)
			{
				ocs.Add(item.OptionCollection);
			}

			return ocs;
		}

		#endregion

		#region Indexer

		public IPlaylistItem this[int index]
		{
			get
			{
				// Out-of-range indexes, including negative ones, return null instead of throwing.
				if (index < 0)
					return null;

				if (index >= mPlaylistItems.Count)
					return null;

				IPlaylistItem pi = mPlaylistItems[index] as IPlaylistItem;
				return pi;
			}
		}

		#endregion

		#region IState Implementation

		private Playlist(SerializationInfo info, StreamingContext context)
			:base (info, context)
		{
			// Targets and triggers are not serialized, so both tables start empty here.
			mTargets = Hashtable.Synchronized( new Hashtable() );
			mTriggers = Hashtable.Synchronized( new Hashtable() );
			// Each field is read separately and logged on failure, so data saved without one of
			// these values still loads. The missing field keeps its default.
			try
			{
				mPlaylistItems = info.GetValue(PlaylistName, typeof(ArrayList)) as ArrayList;
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);

				// Falls back to an empty list so the rest of the class never sees a null items
				// list.
				mPlaylistItems = ArrayList.Synchronized(new ArrayList());
			}

			try
			{
				Available = info.GetBoolean(PlaylistAvailable);
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);

				// A missing value defaults to available, which matches the field initializer.
				Available = true;
			}

			try
			{
				mEnabled = info.GetBoolean(EnabledName);
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);

				mEnabled = false;
			}

			//Load the playlist rev
			try
			{
				mPlaylistRevision = (int)info.GetValue(RevisionName, typeof(int));
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}

			try
			{
				mGroupId = (string)info.GetValue(GroupIdName, typeof(string));
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}

			//Load the created date
			try
			{
				CreatedDate = (DateTime)info.GetValue(CreatedDateName, typeof(DateTime));
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}

			//Load the running order id
			try
			{
				RunningOrderId = (string)info.GetValue(RunningOrderIdName, typeof(string));
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}

			// ServerName
			try
			{
				ServerName = (string)info.GetValue(ServerNameID, typeof(string));
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}

			// OutputMap
			try
			{
				m_DeviceChannelMap = info.GetValue(OutputMapName, typeof(NameValueCollection)) as NameValueCollection;
			}
			catch (Exception ex)
			{
				MasterLogger.Instance.LogException(ex);
			}
		}

		/// <summary>
		/// The key names must match the ones read in the deserialization constructor. Targets,
		/// triggers and the next version are not written.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(PlaylistAvailable, Available);
			info.AddValue(PlaylistName, mPlaylistItems);
			info.AddValue(EnabledName, mEnabled);
			info.AddValue(RevisionName, mPlaylistRevision);
			info.AddValue(GroupIdName, mGroupId);
			info.AddValue(CreatedDateName, CreatedDate);
			info.AddValue(RunningOrderIdName, RunningOrderId);
			// ServerName
			info.AddValue(ServerNameID, ServerName);
			// OutputMap
			info.AddValue(OutputMapName, m_DeviceChannelMap, typeof(NameValueCollection));
		}

		#endregion IState Implementation

		#region BaseObjectDefiner Overrides

		protected override IDefiner CreateCopy(IDefiner theCopy)
		{
			Playlist newPlaylist = CreateCopyCommon(ref theCopy);
			newPlaylist.Available = Available;

			// Items go through AddItem, so each copied entry gets a new playlist item ID and a
			// re-picked target. The copy does not keep the original IDs.
			newPlaylist.AddItems(mPlaylistItems);

			return newPlaylist;
		}

		/// <summary>
		/// #CL# 19156 Added since I am reusing code now. #CL#
		/// </summary>
		/// <param name="theCopy"></param>
		/// <returns></returns>
		private Playlist CreateCopyCommon(ref IDefiner theCopy)
		{
			// base.CreateCopy can replace theCopy, so it is passed by ref and the caller sees the
			// final instance.
			theCopy = base.CreateCopy(theCopy);
			Playlist newPlaylist = theCopy as Playlist;
			// This dereferences before the null check below, so theCopy must be a Playlist.
			newPlaylist.Available = Available;

			// Copy Targets and Triggers
			if( newPlaylist != null )
			{
				if( mTargets != null && mTargets.Values != null )
				{
					foreach( TargetDefiner targetDefiner in mTargets.Values )
					{
						newPlaylist.AddTarget(targetDefiner);
					}
				}
				if( mTriggers != null && mTriggers.Values != null)
				{
					foreach( TriggerDefiner triggerDefiner in mTriggers.Values )
					{
						newPlaylist.AddTrigger(triggerDefiner);
					}
				}
			}
			
			return newPlaylist;
		}

		/// <summary>
		/// #CL# 19156 Added to give a copy of this object without the IPlaylistItems #CL#
		/// </summary>
		/// <returns>A copy of Playlist without its IPlaylistItems</returns>
		public Playlist CreateCopyNoItems()
		{
			Playlist newPlaylist = new Playlist(this.ID);
			IDefiner tempPlaylist = newPlaylist;
			newPlaylist = CreateCopyCommon(ref tempPlaylist);
			
			//Copy any new fields --since we are simply adds here, its not necessary
			//                      to call new on every property that we may add.
			newPlaylist.OptionCollection = this.OptionCollection;
			newPlaylist.GroupId = this.GroupId;
			newPlaylist.RunningOrderId = this.RunningOrderId;
			newPlaylist.CreatedDate = this.CreatedDate;

			return newPlaylist;
		}

		protected override IDefiner CreateNew()
		{
			return new Playlist(ID, base.ServiceDefiner); ;
		}

		/// <summary>
		/// Implemented to make the playlist an IEnumerable collection.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return mPlaylistItems.GetEnumerator();
		}
		#endregion // BaseObjectDefiner Overrides

		#region IPlaylist Implementation

		[XmlAttribute("NextVersion")]
		public IPlaylist NextVersion
		{
			get
			{
				IPlaylist nextVersion = null;

				lock( this )
				{
					nextVersion = mNextVersion;
				}

				return nextVersion;
			}
			set
			{
				mNextVersion = value;
			}
		}

		/// <summary>
		/// Retrieve the next version of this playlist but do not request its items' options.
		/// </summary>
		public IPlaylist NextVersionNoItemOptions
		{
			get
			{
				IPlaylist oNextVersion = null;

				lock (this)
				{
					try
					{
						oNextVersion = mNextVersion;
					}
					catch (Exception ex)
					{
						MasterLogger.Instance.LogException(ex);

						oNextVersion = null;
					}
				}
				return oNextVersion;
			}
		}

		[XmlAttribute("Revision")]
		public int Revision
		{
			get
			{
				return mPlaylistRevision;
			}
			set
			{
				mPlaylistRevision = value;
			}
		}

		[XmlAttribute("GroupID")]
		public string GroupId
		{
			get
			{
				return mGroupId;
			}
			set
			{
				mGroupId = value;
			}
		}
		#endregion // IPlaylist Implementation

		#region Dummy Related Items

		[XmlAttribute("Dummy")]
		public  bool Dummy
		{
			get 
			{	
				return mDummy;	
			}
			set 
			{	
				mDummy = value;	
			}
		}
		#endregion

		#region IPlaylistActions Implemenation

		/// <summary>
		/// Add the Playlist item to the specified index.
		/// </summary>
		/// <param name="theItem">The playlist item.</param>
		/// <param name="Index">The index at which the item will be inserted.</param>
		public void AddExistingItem(IPlaylistItem theItem, int Index)
		{
			// Only null is rejected. A negative Index inserts at 0, and an Index past the end
			// appends.
			if(theItem != null && theItem != null)
			{
				int count = 0;
				foreach(IPlaylistItem item in mPlaylistItems)
				{
					// IndexOf returns the first match, so with duplicate references the computed
					// count can differ from Index.
					if(Index <= mPlaylistItems.IndexOf(item))
						break;
				
					count++;
				}
				mPlaylistItems.Insert(count, theItem);	
			}
		}

		/// <summary>
		/// A fast way to add a bunch of items to the playlist. This method assumes
		/// that the caller of this method has already determined whether or not 
		/// targets are suitable for playing the types represented in thePlaylist item.
		/// </summary>
		/// <param name="theItems">a list of playlist items.</param>
		public void AddItemsNoTargetChecks(IList theItems)
		{
			// No target is added or checked, and no new IDs are assigned. Items are appended
			// exactly as given.
			mPlaylistItems.AddRange(theItems);
		}

		[XmlAttribute("ServerName")]
		public string ServerName
		{
			get { return m_ServerName; }
			set { m_ServerName = value; }
		}

		#endregion

		public bool Available
		{
			get { return mAvailable; }
			set { mAvailable = value; }
		}
		private bool mAvailable = true;
		
		public DateTime CreatedDate
		{
			get;
			set;
		}

		public string RunningOrderId
		{
			get;
			set;
		}

		// serverName + outputIndex
		public NameValueCollection OutputChannelMap
		{
			get { return m_DeviceChannelMap; }
			set { m_DeviceChannelMap = value; }
		}

		#region Private Members
		private const string PlaylistAvailable = "playlistAvailable";
		private const string PlaylistName = "playlist";
		private const string TargetName = "targets";
		private const string TriggerName = "triggers";
		private const string EnabledName = "enabled";
		private const string NextVersionName = "nextversion";
		private const string RevisionName = "revision";
		private const string GroupIdName = "groupid";
		private const string CreatedDateName = "createddate";
		private const string RunningOrderIdName = "runningorderid";
		private const string ServerNameID = "ServerName";
		private const string OutputMapName = "OutputMapNameString";

		//	ArrayList containing all of the PlaylistItems in the Playlist
		private ArrayList mPlaylistItems;
		[NonSerialized]
		private Hashtable mTargets;			//mTargets	List of target definers available to play this playlist. 
		[NonSerialized]
		private Hashtable mTriggers;		//mTriggers List of trigger definers available for use for this playlist
		private bool mEnabled;				//the playlist is enabled when it is selected to play out;
		private int mPlaylistRevision = 0; //keeps track of the revision number of the playlist 
		[NonSerialized]
		private IPlaylist mNextVersion;		//a playlist that equals the playlist object with any updated items in the playlist from the imt placed in this playlist
		private string mGroupId;
		private bool mDummy;				// denotes this playlist is a "dummy" that is used to map the playlist uuid to the playlist index
		private string mRunningOrderId;
		private string m_ServerName;
		/// <summary>
		/// Device & Output stored as: deviceID:outputIndex, for example: 'Max:0', 'User1:MyLabel:0'
		/// </summary>
		private NameValueCollection m_DeviceChannelMap = null;

		#endregion

		#region XML Serialization and Deserialization

		public void Save()
		{
			// Always writes to a fixed file in the application folder and overwrites it on each
			// save. LyricPlaylistItem is declared as a known type so its items can be serialized.
			using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\TestPlaylist.xml"))
			{
				System.Type[] types ={typeof(LyricPlaylistItem)};
				XmlSerializer xs = new XmlSerializer(typeof(Playlist), types);
				
				xs.Serialize(sw.BaseStream, this);
			}
		}

		public void Open()
		{
			using (StreamReader sr = new StreamReader(Application.StartupPath + "\\TestPlaylist.xml"))
			{
				XmlSerializer xs = new XmlSerializer(typeof(Playlist));
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs and external entity resolution are turned off while reading the file.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(sr.BaseStream, settings))
				{
					xs.Deserialize(reader);
				}
			}
		}

		#endregion


		#region IPlaylist Members


		/// <summary>
		/// Explicit implementation for IPlaylist that exposes the base option collection, which
		/// includes the hardcoded effects list.
		/// </summary>
		OptionCollection IPlaylist.OptionCollection
		{
			get { return base.OptionCollection; }
		}

		#endregion
	}
}
