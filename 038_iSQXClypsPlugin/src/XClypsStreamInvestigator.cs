using System;
using System.Collections;
using System.Threading;

using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using System.Runtime.Remoting;
using Renlerix.Playlist;
using Renlerix.Logging.ITechLogger;
namespace iSQXClypsPlugin
{
	/// <summary>
	/// Follows one channel through a StreamPoller event and keeps two views: the actual state
	/// reported by the server and the state callers expect after their commands.
	/// </summary>
	public class XClypsStreamInvestigator
    {
		protected Logger mLogger;
        protected StreamPoller mStreamPoller;

        // Contains the ChannelView
        protected ChannelView mChannelView;
        /// <summary>
        /// Written by callers through the AssignExpected methods without locking; used to recover
        /// item IDs the server does not report.
        /// </summary>
        protected ChannelView mExpectedView;

        // ID Mapping
        protected ArrayList mIDMapping;
        /// <summary>
        /// Synchronized wrapper over mIDMapping; all access goes through it with its SyncRoot
        /// locked, and order matters: index 0 is the oldest mapping.
        /// </summary>
        protected ArrayList mSyncIDMapping;

        // logging and debugging
        protected int mChannelNum;

        // Wait locks
        protected object mPlayingWaitLock = null;
        /// <summary>
        /// Waiters here are woken once the poller reports the channel is no longer transitioning.
        /// </summary>
        protected object mTransitioningWaitLock = null;

        // Lock for snapshot assignment
        protected object mSnapshotLock;

        // Current status of group on channel, doesn't cooercse to on air/ pending etc
        protected StreamStatus mLatestStatus;
        /// <summary>
        /// Set on every snapshot assignment and never cleared here; it gates the periodic cleanup
        /// of the mapping list.
        /// </summary>
        protected bool mSnapshotIsUpdated;

        // Counter for how often the mapping dictionary is updated
        protected int mUpdateMapCounter;

        /// <summary>
        /// Shown as the pending item on a non-transition channel when the server reports no pending
        /// or pre-pending group.
        /// </summary>
        protected ItemIDMap mFakeLoadedItem;

        #region Accessors and Setters
        public bool SnapshotIsUpdated
        {
            get { return mSnapshotIsUpdated; }
            set { mSnapshotIsUpdated = value; }
        }

        public StreamStatus LatestStatus
        {
            get { return mLatestStatus; }
        }

        public ChannelView ExpectedView
        {
            get
            {
                return mExpectedView;
            }
        }

        public ChannelView ActualView
        {
            get
            {
                return mChannelView;
            }
        }

        public ItemIDMap FakeLoadedItem
        {
            get { return mFakeLoadedItem; }
            set { mFakeLoadedItem = value; }
        }

        public int Channel
        {
            get
            {
                return mChannelNum;
            }
        }
        #endregion


        /// <summary>
        /// Constructor, takes in an additional integer to tell it what channel number it is monitoring
        /// </summary>
		public XClypsStreamInvestigator(IStreamMonitor monitor, int channelNum)
        {
			mLogger = new Logger("iSQXClypsPlugin", "XClypsStreamInvestigator");

            mSnapshotIsUpdated = false;

            mChannelNum = channelNum;

            mIDMapping = new ArrayList();
            mSyncIDMapping = ArrayList.Synchronized(mIDMapping);

            // Obtain our stream poller
            this.mStreamPoller = (StreamPoller)(monitor as IStreamMonitor2);

            // Subscribe to status change
            this.mStreamPoller.StreamUpdate += new StreamUpdate(mStreamPoller_StreamUpdate);
            this.mLatestStatus = StreamStatus.UNKNOWN;

            // The poller is stopped while the initial status is read so the handler cannot run
            // before the views exist.
            mStreamPoller.Stop();

            #region Init channel state from XClypsTransportTool
            mStreamPoller.UpdateStatus();

            // Both views take the transition flag from the status read just above, so that read
            // must come first.
            mChannelView = new ChannelView(mStreamPoller.TransitionEnabledChannel);
            mExpectedView = new ChannelView(mStreamPoller.TransitionEnabledChannel);
            #endregion

            // Set up thread lock objects
            mPlayingWaitLock = new object();
            mTransitioningWaitLock = new object();

            mSnapshotLock = new object();
            mUpdateMapCounter = 0;

            // Fire up the polling thread
            mStreamPoller.Start();
        }

        /// <summary>
        /// Removes event handler from the stream monitor, stopping the execution of the StreamMonitor event, sets to null to signal that the object is not being monitored.
        /// </summary>
        public void Dispose()
        {
            if (mStreamPoller != null)
			{
                // A new delegate for the same instance method removes the earlier subscription,
                // since delegates compare by target and method.
                mStreamPoller.StreamUpdate -= new StreamUpdate(mStreamPoller_StreamUpdate);
                mStreamPoller = null;
			}
            // Callers still holding the view from GetChannelView keep the old object.
            mChannelView = new ChannelView(false);
		}

        /// <summary>
        /// StreamUpdate Event called as the StreamMonitor polls the renlerix hardware for status update of a stream (hopefully indication a command to take/ clear/ load etc has completed)
        /// </summary>
        private void mStreamPoller_StreamUpdate(IStreamMonitor sender)
        {
            ElementGroup onAirGroup = null;
            ElementGroup pendingGroup = null;

            TakeStage takeStage = TakeStage.NoStage;

            // Stamped before the sender check, so updates from another poller also count as a
            // response.
            ISQXClypsPlugin.LastXClypsResponseTimestamp = System.DateTime.Now;
            ISQXClypsPlugin.WaitingForXClypsToReturn = false;

            // Get the item map
            GetOnAirMap();

            // Ignores events from other pollers and any that arrive after Dispose has cleared the
            // field.
            if (sender as StreamPoller != mStreamPoller)
            {
                return;
            }

            #region Update Status
            try
            {
                // A remoting failure leaves the previous status in place and the update continues
                // with it.
                mStreamPoller.UpdateStatus();
            }
            catch (RemotingException)
            {
            }
            #endregion

            if (mLatestStatus != mStreamPoller.Status)
            {
                mLatestStatus = mStreamPoller.Status;
            }
            #region Process Pending
            // A pending group takes precedence over a pre-pending one; both map the server's group
            // label, which is the file ID, to the newest item ID loaded with it.
            if (mStreamPoller.PendingGroup != null)
            {
                pendingGroup = mStreamPoller.PendingGroup;
               
                // Get the stored item ID
                string pendingItemID = GetLatestItemID(pendingGroup.Label);

                if (this.PendingGroupChanged(pendingGroup.Label, pendingItemID))
                {
                    // An unknown item ID clears the pending area rather than showing a file with
                    // no item.
                    if (pendingItemID != "")
                    {
                        ChannelAreaSnapshot newPendingSnapshot = new ChannelAreaSnapshot(mChannelNum, pendingItemID, pendingGroup.Label, TakeStage.LoadedStage.ToString());
                        AssignPendingSnapshot(newPendingSnapshot);
                    }
                    else
                    {
                        AssignPendingSnapshot(null);
                    }
                }
            }
            else if (mStreamPoller.PrePendingGroup != null)
            {
                pendingGroup = mStreamPoller.PrePendingGroup;

                // Get the stored item ID
                string prependingItemID = GetLatestItemID(pendingGroup.Label);

                if (this.PendingGroupChanged(pendingGroup.Label, prependingItemID))
                {
                    if (prependingItemID != "")
                    {
                        ChannelAreaSnapshot newPrependingSnapshot = new ChannelAreaSnapshot(mChannelNum, prependingItemID, pendingGroup.Label, TakeStage.LoadedStage.ToString());
                        AssignPendingSnapshot(newPrependingSnapshot);
                    }
                    else
                    {
                        AssignPendingSnapshot(null);
                    }
                }
            }
            else if (mFakeLoadedItem != null && !mChannelView.IsTransitionChannel)
            {
                // Only reached when the server reports nothing pending, so a real pending group
                // always wins over the fake one.
                AssignPendingSnapshot(new ChannelAreaSnapshot(mChannelNum, mFakeLoadedItem.ItemID, mFakeLoadedItem.FileID, "Loaded"));
            }
            else if (this.PendingGroupChanged("", ""))
            {
                AssignPendingSnapshot(null);
            }
            #endregion


            #region Process On Air
            if (mStreamPoller.Group != null)
            {
                onAirGroup = mStreamPoller.Group;
                
                // Paused, loading and unlisted statuses decide whether the on-air area is started,
                // completed, cued or cleared; statuses not listed keep NoStage.
                switch (mStreamPoller.Status)
                {
                    case StreamStatus.PLAYING:
                    case StreamStatus.LOADING:
                    case StreamStatus.TRANSITIONING:
                        takeStage = TakeStage.StartedStage;
                        break;
                    case StreamStatus.TRANSITIONCOMPLETE:
                        takeStage = TakeStage.CompletedStage;
                        break;
                    case StreamStatus.CLEARED:
                        takeStage = TakeStage.NoStage;
                        break;
                    case StreamStatus.PAUSED:
                        // Configuration is indexed from zero while channel numbers start at one.
                        if (ISQXClypsPlugin.sConfiguration.CueLoadedItems(mChannelNum - 1))
                        {
                            takeStage = TakeStage.LoadedStage;
                        }
                        else
                        {
                            takeStage = TakeStage.PauseStage;
                        }
                        break;
                    case StreamStatus.PLAY_EXCEPTION:
                        takeStage = TakeStage.StartedStage;
                        break;
                }

                // Get the ItemID
                string onairItemID = "";


                // Does our mapping dictionary contain our fileID?
                onairItemID = GetItemID(onAirGroup.Label);
                // In the case that we are restarting (e.g Stop then Take), we want the expected item id to be the one we display
                // (e.g we stopped then restarted the same clip, our itemID should be the same)
                if(onairItemID == string.Empty && mExpectedView.OnAirAreaSnapshot != null && mExpectedView.OnAirAreaSnapshot.FileID == onAirGroup.Label)
                {
                    onairItemID = mExpectedView.OnAirAreaSnapshot.ItemID;
                }

                // Workaround for Take over an already playing group issue
                if (mChannelView.OnAirAreaSnapshot != null && mExpectedView.OnAirAreaSnapshot != null)
                {
                    // Do the files match?
                    if (mExpectedView.OnAirAreaSnapshot.FileID == mChannelView.OnAirAreaSnapshot.FileID)
                    {
                        // Are the item ID's different?
                        if (mExpectedView.OnAirAreaSnapshot.ItemID != mChannelView.OnAirAreaSnapshot.ItemID)
                        {
                            //Find the latest item loaded 
                            onairItemID = GetLatestItemID(onAirGroup.Label);
                            // Remove the dictionary entry that points that fileid to the old item id
                            RemoveMappingFromDictionary(mChannelView.OnAirAreaSnapshot.ItemID, mChannelView.OnAirAreaSnapshot.FileID);
                        }
                    }
                    else if(mExpectedView.OnAirAreaSnapshot.FileID == onAirGroup.Label)
                    {
                        onairItemID = mExpectedView.OnAirAreaSnapshot.ItemID;
                    }
                }
                else if (mChannelView.OnAirAreaSnapshot == null && mExpectedView.OnAirAreaSnapshot != null)
                {
                    if (mExpectedView.OnAirAreaSnapshot.FileID == onAirGroup.Label)
                    {
                        onairItemID = mExpectedView.OnAirAreaSnapshot.ItemID;
                    }
                }

                // With NoStage the on-air area is cleared whenever it differs from the group label
                // and item, not filled.
                if (takeStage != TakeStage.NoStage)
                {
                    if (this.OnAirGroupChanged(onAirGroup.Label, onairItemID, takeStage.ToString()))
                    {
                        if (onairItemID != "")
                        {
                            ChannelAreaSnapshot newOnAirSnapshot = new ChannelAreaSnapshot(mChannelNum, onairItemID, onAirGroup.Label, takeStage.ToString());
                            AssignOnAirSnapshot(newOnAirSnapshot);
                        }
                        else
                        {
                            AssignOnAirSnapshot(null);
                        }
                    }
                }
                else
                {
                    string onairGroupLabel = "";

                    if (onAirGroup != null)
                    {
                        onairGroupLabel = onAirGroup.Label;
                    }

                    if (this.OnAirGroupChanged(onairGroupLabel, onairItemID, takeStage.ToString()))
                    {
                        AssignOnAirSnapshot(null);
                    }
                }
            }
            else
            {
                if (this.OnAirGroupChanged("", "", takeStage.ToString()))
                {
                    AssignOnAirSnapshot(null);
                }
            }
            #endregion

            #region Compare and Update IDMapping
            // Every couple of cycles we want to update our mapping dictionary
            mUpdateMapCounter++;
            if (mUpdateMapCounter >= 15 && mSnapshotIsUpdated == true)
            {
                mUpdateMapCounter = 0;
                UpdateMappingDictionary();
            }
            #endregion

            // Mark that we are waiting for the next response
            ISQXClypsPlugin.WaitingForXClypsToReturn = true;


            #region Handle Unlocking Waiting Threads
            // Signal all waiting thread we should wake up
            if (!IsTransitioning())
            {
                // Wake up and unlock
                lock(mTransitioningWaitLock)
                {
                    Monitor.PulseAll(mTransitioningWaitLock);
                }
            }

            
            if (!HasPlayingClip())
            {
                // Wake up and unlock
                lock (mPlayingWaitLock)
                {
                    Monitor.PulseAll(mPlayingWaitLock);
                }
            }
            #endregion
        }

        /// <summary>
        /// Cycles through the item id mapping dictionary of channel, updates the dictionary so that it removes any item id file id 
        /// mappings that are no longer valid
        /// </summary>
        public void UpdateMappingDictionary()
        {
            // Drops every mapping that matches no area currently in the actual view; e.g. after a
            // clear only the mappings still on air or pending survive.
            bool containsItem = false;
            lock (mSyncIDMapping.SyncRoot)
            {
                for (int i = 0; i < mSyncIDMapping.Count; i++)
                {
                    containsItem = false;
                    ItemIDMap checkItem = (ItemIDMap)mSyncIDMapping[i];
                    foreach (ChannelAreaSnapshot channelView in mChannelView.AreaSnapshots)
                    {
                        if (channelView != null && channelView.FileID == checkItem.FileID && channelView.ItemID == checkItem.ItemID)
                            containsItem = true;
                    }
                    if (!containsItem)
                    {
                        mLogger.LogInfo(String.Format("- Updating Mapping. Removed id map with itemID: {0}, fileID: {1}", ((ItemIDMap)mSyncIDMapping[i]).ItemID, ((ItemIDMap)mSyncIDMapping[i]).FileID));
                        mSyncIDMapping.RemoveAt(i);
                        // Steps the index back because RemoveAt shifted the next entry into this
                        // slot.
                        i--;
                    }
                }
            }
        }

        #region ID Functions
        /// <summary>
        /// Adds an itemID to fileID mapping in the dictionary to help deal with error in XClypsTransportTool's xml responses (e.g. Load Item p4 responds with fileid not itemid)
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="fileID"></param>
        public void AddToMappingDictionary(string itemID, string fileID)
        {
            // An exact item and file pair is added once; the same file may map to several items,
            // in the order they were added.
            bool contains = false;
            ItemIDMap newMap = new ItemIDMap(itemID, fileID);
            lock (mSyncIDMapping.SyncRoot)
            {
                for (int i = 0; i < mSyncIDMapping.Count; i++)
                {
                    ItemIDMap tmpMap = (ItemIDMap)mSyncIDMapping[i];
                    if (tmpMap.Equals(newMap))
                    {
                        contains = true;
                    }
                }
                if (contains != true)
                {
                    mLogger.LogInfo(String.Format("+ Added id map with itemID: {0}, fileID: {1}", itemID, fileID));
                    mSyncIDMapping.Add(newMap);
                }
            }
        }

        /// <summary>
        /// Remove a mapping from the mapping dictionary
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="fileID"></param>
        public void RemoveMappingFromDictionary(string itemID, string fileID)
        {
            ItemIDMap removeMap = new ItemIDMap(itemID, fileID);
            lock (mSyncIDMapping.SyncRoot)
            {
                for (int i = 0; i < mSyncIDMapping.Count; i++)
                {
                    ItemIDMap tmpMap = (ItemIDMap)mSyncIDMapping[i];
                    if (tmpMap.Equals(removeMap))
                    {
                        mLogger.LogInfo(String.Format("- Removed id map with itemID: {0}, fileID: {1}", tmpMap.ItemID, tmpMap.FileID));
                        // Removing by reference inside an index loop skips the entry that shifts
                        // into this slot, so an adjacent duplicate survives.
                        mSyncIDMapping.Remove(tmpMap);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ItemID as long as the file ID passed is in the dictionary, used to obtain the latest item id
        /// </summary>
        /// <param name="fileID"></param>
        public string GetLatestItemID(string fileID)
        {
            lock (mSyncIDMapping.SyncRoot)
            {
                // Scans from the end, so the most recently added item for the file wins; empty
                // string when none matches.
                for (int i = mSyncIDMapping.Count - 1; i >= 0; i--)
                {
                    ItemIDMap tmpMap = (ItemIDMap)mSyncIDMapping[i];
                    if (tmpMap.FileID == fileID)
                    {
                        return tmpMap.ItemID;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the ItemID as long as the file ID passed is in the dictionary, used to obtain the first item id
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public string GetItemID(string fileID)
        {
            lock (mSyncIDMapping.SyncRoot)
            {
                // Scans from the start, so the oldest item for the file wins; empty string when
                // none matches.
                for (int i = 0; i < mSyncIDMapping.Count; i++)
                {
                    ItemIDMap tmpMap = (ItemIDMap)mSyncIDMapping[i];
                    if (tmpMap.FileID == fileID)
                    {
                        return tmpMap.ItemID;
                    }
                }
            }
            return string.Empty;
        }
        #endregion

        #region Snapshot Functions
        /// <summary>
        /// Getter used by plugin to get the new updated snapshot
        /// </summary>
        /// <returns></returns>
        public ChannelView GetChannelView()
        {
            ChannelView view;
            // Returns the live view object, so callers see later in-place changes.
            lock (mSnapshotLock)
            {
                view = mChannelView;
            }
            return view;
        }

        /// <summary>
        /// Assigns a new on air snapshot into the channel view
        /// </summary>
        /// <param name="snapshot"></param>
        public void AssignOnAirSnapshot(ChannelAreaSnapshot snapshot)
        {
            lock (mSnapshotLock)
            {
                if (snapshot != null)
                {
                    mChannelView.OnAirAreaSnapshot = snapshot;
                }
                else
                {
                    mChannelView.ClearOnAirSnapshot();
                }
                mSnapshotIsUpdated = true;
            }
        }

        /// <summary>
        /// Assigns a new pending snapshot into the channel view
        /// </summary>
        /// <param name="snapshot"></param>
        public void AssignPendingSnapshot(ChannelAreaSnapshot snapshot)
        {
            lock (mSnapshotLock)
            {
                if (snapshot != null)
                {
                    mChannelView.PendingAreaSnapshot = snapshot;
                }
                else
                {
                    mChannelView.ClearPendingSnapshot();
                }
                mSnapshotIsUpdated = true;
            }
        }

        // Determines whether there has been a change in status in an ASynchronous way, as the xclypsstreaminvestigator
        // updates the channel snapshots in the backround and the TP requests the snapshot/ changd from the same snapshot at different times,
        // we have to check if things have changed atomically to avoid inconsistencies in the snapshot/changelist data structures.

        /// <summary>
        /// Checks if a pending group has changed and returns true if so.
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public bool PendingGroupChanged(string fileID, string itemID)
        {
            // Reading and comparing happen under one lock so a concurrent assignment cannot give a
            // half-updated answer.
            lock (mSnapshotLock)
            {
                if (mChannelView.PendingAreaSnapshot == null)
                {
                    // A missing pending area compared with an empty file ID counts as no change.
                    if (fileID != "")
                        return true;
                }
                else if (fileID != mChannelView.PendingAreaSnapshot.FileID || itemID != mChannelView.PendingAreaSnapshot.ItemID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the On Air group has changed and returns true if so
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public bool OnAirGroupChanged(string fileID, string itemID, string takeStage)
        {
            lock (mSnapshotLock)
            {
                if (mChannelView.OnAirAreaSnapshot == null)
                {
                    if (fileID != "")
                        return true;
                }
                else if (fileID != mChannelView.OnAirAreaSnapshot.FileID || itemID != mChannelView.OnAirAreaSnapshot.ItemID)
                {
                    return true;
                }
                else if (mChannelView.OnAirAreaSnapshot.TakeStage != takeStage)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the on air map as an item id file id pair
        /// </summary>
        /// <returns></returns>
        public ItemIDMap GetOnAirMap()
        {
            lock (mSnapshotLock)
            {
                if (mChannelView.OnAirAreaSnapshot != null)
                {
                    return new ItemIDMap(mChannelView.OnAirAreaSnapshot.ItemID, mChannelView.OnAirAreaSnapshot.FileID);
                }
                else
                {
                    return new ItemIDMap("", "");
                }
            }
        }

        /// <summary>
        /// Assigns the expected on air snapshot of the channel
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="fileID"></param>
        public void AssignExpectedOnAirSnapshot(string itemID, string fileID, TakeStage takeStage)
        {
            // Not locked; a caller writing this while the update handler reads it may be seen
            // partly updated.
            mExpectedView.OnAirAreaSnapshot = new ChannelAreaSnapshot(mChannelNum, itemID, fileID, takeStage.ToString());
        }


        /// <summary>
        /// Assigns the expecteda pending snapshot of the channel
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="fileID"></param>
        public void AssignExpectedPendingSnapshot(string itemID, string fileID, TakeStage takeStage)
        {
            mExpectedView.PendingAreaSnapshot = new ChannelAreaSnapshot(mChannelNum, itemID, fileID, takeStage.ToString());
        }

        /// <summary>
        /// Clears the expected onair snapshot of the channel
        /// </summary>
        public void ClearExpectedOnAirSnapshot()
        {
            mExpectedView.ClearOnAirSnapshot();
        }

        /// <summary>
        /// Clears the expected pending snapshot of the channel
        /// </summary>
        public void ClearExpectedPendingSnapshot()
        {
            mExpectedView.ClearPendingSnapshot();
        }
        #endregion

        #region Wait Commands
        /// <summary>
        /// Waits until the channel is not in the started state anymore, meaning the clip has finished.
        /// *only applies after the clip has been taken at least once
        /// </summary>
        public void WaitWhileClipPlaying()
        {
            // Returns at once if nothing is playing; otherwise waits with no timeout until an
            // update finds the channel idle.
            if (HasPlayingClip())
            {
                // Wait
                lock (mPlayingWaitLock)
                {
                    Monitor.Wait(mPlayingWaitLock);
                }
            }
        }

        /// <summary>
        /// Waits until the channel is no longer transitioning
        /// </summary>
        public void WaitWhileClipTransitions()
        {
            // Always waits for the next pulse, even when no transition is under way, and has no
            // timeout.
            lock(mTransitioningWaitLock)
            {
                Monitor.Wait(mTransitioningWaitLock);
            }
        }


        /// <summary>
        /// Checks the latest status for a playing clip, returns a bool
        /// </summary>
        /// <returns></returns>
        public bool HasPlayingClip()
        {
            try
            {
                
                // Stopping and restarting around the read keeps the poller's own thread from
                // updating the status at the same moment.
                mStreamPoller.Stop();
                try
                {
                    mStreamPoller.UpdateStatus();
                }
                finally
                {
                    mStreamPoller.Start();
                }
                // A completed transition still counts as playing, so waiters stay blocked until
                // the status moves on.
                if (mStreamPoller.Status == StreamStatus.PLAYING ||
                    mStreamPoller.Status == StreamStatus.PLAY_EXCEPTION || 
                    mStreamPoller.Status == StreamStatus.TRANSITIONING || 
                    mStreamPoller.Status == StreamStatus.LOADING ||
                    mStreamPoller.Status == StreamStatus.TRANSITIONCOMPLETE)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // Any failure, including a poller cleared by Dispose, reads as "not playing" and
                // so releases waiters.
                return false;
            }
        }

        /// <summary>
        /// Checks the latest status for a transition clip, and if it's still transitioning returns true
        /// </summary>
        /// <returns></returns>
        public bool IsTransitioning()
        {
            try
            {
                mStreamPoller.Stop();
                try
                {
                    mStreamPoller.UpdateStatus();
                }
                finally
                {
                    mStreamPoller.Start();
                }
                if (mStreamPoller.Status == StreamStatus.TRANSITIONING)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
	}

    /// <summary>
    /// Pairs a playlist item ID with the server file ID it was loaded as.
    /// </summary>
    public class ItemIDMap
    {
        private string mItemID;
        private string mFileID;

        public string ItemID
        {
            get
            {
                return mItemID;
            }
            set
            {
                mItemID = value;
            }
        }

        public string FileID
        {
            get
            {
                return mFileID;
            }
            set
            {
                mFileID = value;
            }
        }

        public ItemIDMap(string itemID, string fileID)
        {
            mItemID = itemID;
            mFileID = fileID;
        }

        /// <summary>
        /// Value comparison of both fields; Object.Equals and GetHashCode are not overridden, so
        /// collections still compare by reference.
        /// </summary>
        public bool Equals(ItemIDMap otherMap)
        {

            return (FileID == otherMap.FileID && ItemID == otherMap.ItemID);
        
        }
    }
}
