/*
 * Tracks the current item of a playlist held by a PlaylistMonitor and moves it forwards or
 * backwards according to the shared OperationState. Every assignment to the cursor goes through
 * the private Cursor setter, which asks the monitor to mark the current item and the item after it
 * with status change args. MoveNext steps by one and wraps only when looping is enabled, while the
 * Next getter always wraps. Reset runs from the constructor and can be called again later. It
 * keeps the cursor on an item still in the playlist, optionally falling back through a bounded
 * history of earlier cursor items, or else moves it to the first item.
 */
using System;
using System.Collections.Generic;
using Renlerix.Isq.Utilities.Logging;

namespace Renlerix.Playlist.PlaylistService
{
    public class PlaylistCursor
    {
        #region Members (7)

        // Private Constants (1) 

        private const int CursorHistoryCount = 10;

        // Private Members (6) 

        private IPlaylistItem mCursorItem;

        /// <summary>
        /// Ordered oldest first and newest last; Reset keeps each item at most once by removing it
        /// before appending it.
        /// </summary>
        private List<IPlaylistItem> mCursorHistory = new List<IPlaylistItem>();

        private OperationState mOperationState;

        private PlaylistMonitor mPlaylistMonitor;

        /// <summary>
        /// True only until the first Reset ends; the constructor's Reset is that first one, so its
        /// fallback to item 0 does not set mLastCursorNull.
        /// </summary>
        private bool mResetFirstTime = true;

        /// <summary>
        /// Set when a later Reset had to fall back to the first item, so the next Reset skips
        /// recording that fallback item in history; cleared again once a history item is found
        /// still in the playlist.
        /// </summary>
        private bool mLastCursorNull;

        #endregion Members

        #region Constructors (1)

        // Public Constructors (1) 

        public PlaylistCursor(PlaylistMonitor playlistMonitor, OperationState operationState)
        {
            // Both fields must be set before Reset, which reads the monitor's PlaylistId and
            // ItemCount.
            this.mPlaylistMonitor = playlistMonitor;
            this.mOperationState = operationState;
            this.Reset();
        }

        #endregion Constructors

        #region Properties (4)

        // Public Properties (3) 

        public IPlaylistItem Current
        {
            get { return mCursorItem; }
            // Routed through Cursor so that setting Current also publishes current and next status
            // to the monitor.
            set { Cursor = value; }
        }

        public int DirectionFactor
        {
            // Step added to the current index; any direction other than Forwards counts as
            // backwards.
            get { return mOperationState.Direction == OperationDirection.Forwards ? 1 : -1; }
        }

        public IPlaylistItem Next
        {
            get
            {
                // Always wraps, whatever LoopEnabled says: with 5 items, forwards from index 4
                // gives 5, which becomes 0; backwards from index 0 gives -1, which becomes 4.
                var nextIndex = mPlaylistMonitor.IndexOf(mCursorItem) + DirectionFactor;

                if (nextIndex >= mPlaylistMonitor.ItemCount)
                {
                    nextIndex = 0;
                }
                else if (nextIndex < 0)
                {
                    nextIndex = mPlaylistMonitor.ItemCount - 1;
                }

                return mPlaylistMonitor.FindItem(nextIndex);
            }
            set
            {
                // Moves the cursor to the item one step past value in the current direction, not
                // to value itself, wrapping like the getter; value's index comes from LocationOf
                // rather than IndexOf.
                var nextIndex = mPlaylistMonitor.LocationOf(value).Index + DirectionFactor;

                if (nextIndex >= mPlaylistMonitor.ItemCount)
                {
                    nextIndex = 0;
                }
                else if (nextIndex < 0)
                {
                    nextIndex = mPlaylistMonitor.ItemCount - 1;
                }

                Cursor = mPlaylistMonitor.FindItem(nextIndex);
            }
        }

        // Private Properties (1) 

        private IPlaylistItem Cursor
        {
            set
            {
                this.mCursorItem = value;

                Location currentLocation = mPlaylistMonitor.LocationOf(this.Current);
                // Next is derived from the item just stored, so this has to follow the assignment
                // to mCursorItem.
                Location nextLocation = mPlaylistMonitor.LocationOf(this.Next);

                // Equal indexes occur when stepping wraps back to the same item, as in a one-item
                // playlist; then only the current status is sent, in both status collections,
                // rather than also marking that item as next.
                if (currentLocation.Index == nextLocation.Index)
                {
                    this.mPlaylistMonitor.UpdateCursorStatus(
                        new PlaylistStatusChangeArgs(this, currentLocation, PlaylistItemStatus.PlaylistStatusCollectionID,
                                                     PlaylistItemStatus.CurrentItemStatus),
                        new PlaylistStatusChangeArgs(this, currentLocation, PlaylistItemState.ItemStatusCollection.ID,
                                                     PlaylistItemStatus.CurrentItemStatus));
                }
                else
                {
                    this.mPlaylistMonitor.UpdateCursorStatus(
                        new PlaylistStatusChangeArgs(this, currentLocation, PlaylistItemStatus.PlaylistStatusCollectionID,
                                                     PlaylistItemStatus.CurrentItemStatus),
                        new PlaylistStatusChangeArgs(this, currentLocation, PlaylistItemState.ItemStatusCollection.ID,
                                                     PlaylistItemStatus.CurrentItemStatus),
                        new PlaylistStatusChangeArgs(this, nextLocation, PlaylistItemStatus.PlaylistStatusCollectionID,
                                                     PlaylistItemStatus.NextItemStatus),
                        new PlaylistStatusChangeArgs(this, nextLocation, PlaylistItemState.ItemStatusCollection.ID,
                                                     PlaylistItemStatus.NextItemStatus));
                }
            }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        public bool MoveNext()
        {
            // Unlike the Next getter, wrapping here depends on LoopEnabled; with 3 items, going
            // forwards from index 2 without looping returns false and leaves the cursor unchanged.
            var nextIndex = mPlaylistMonitor.IndexOf(mCursorItem) + DirectionFactor;

            if (nextIndex >= mPlaylistMonitor.ItemCount)
            {
                if (mOperationState.LoopEnabled)
                {
                    nextIndex = 0;
                }
                else
                {
                    return false;
                }
            }
            else if (nextIndex < 0)
            {
                if (mOperationState.LoopEnabled)
                {
                    nextIndex = mPlaylistMonitor.ItemCount - 1;
                }
                else
                {
                    return false;
                }
            }

            Cursor = mPlaylistMonitor.FindItem(nextIndex);
            
            return true;
        }

        public void Reset()
        {
            MasterLogger.Instance.LogInfo("Start) Reset/0 - Resetting Fallback, Playlist ID: " + mPlaylistMonitor.PlaylistId); 
            
            // With an empty playlist the cursor keeps its old item; only mResetFirstTime changes.
            if (mPlaylistMonitor.ItemCount > 0)
            {
                if (PlaylistServiceConfiguration.Instance.PlaylistCursor_MaintainCursorHistory)
                {
                    // We want to maintain cursor history
                    bool currentValidInHistory = false;
                    // A null cursor, as on the constructor's call, skips the history entirely and
                    // falls through to the first item.
                    if (Current != null)
                    {
                        // If the cursor has changed, add the current cursor to history
                        if (mLastCursorNull == false)
                        {
                            // Remove followed by Add moves an already recorded item to the newest
                            // end instead of duplicating it.
                            mCursorHistory.Remove(Current);
                            mCursorHistory.Add(Current);
                            if (mCursorHistory.Count > CursorHistoryCount)
                            {
                                mCursorHistory.RemoveAt(0);
                            }
                        }

                        // Fallback through the cursor history, if we do not find a valid item, we will
                        // eventually fall through the loop
                        for ( var i = mCursorHistory.Count - 1; i >= 0; --i)
                        {
                            // If the playlist has item still in it, then the cursor item is still valid
                            if (mPlaylistMonitor.ContainsItem(mCursorHistory[i].ID))
                            {
                                // The Current is still in the playlist, do not alter the cursor
                                Current = mCursorHistory[i];
                                // The scan runs newest to oldest and matches by ID, so the most
                                // recently held item still in the playlist wins. The cursor is
                                // reassigned even when it is the same item, which republishes its
                                // status.
                                currentValidInHistory = true;
                                mLastCursorNull = false;
                                break;
                            }
                        }
                    }

                    if (!currentValidInHistory)
                    {
                        // The current cursor item no longer exist in the new playlist, 
                        // reset it to the first item in the playlist
                        Current = mPlaylistMonitor.FindItem(0);
                        // Only Resets after the first one flag the fallback, so the constructor's
                        // initial placement is recorded in history on the next Reset.
                        if (mResetFirstTime == false)
                        {
                            mLastCursorNull = true;
                        }
                    }
                }
                else
                {
                    // check if the current cursor item is not null and if the item still exist after
                    // update the current cursor item will still be the same object reference
                    // if any update happened to the playlist, so no need to change the cursor status.
                    if (Current != null && mPlaylistMonitor.ContainsItem(Current.ID))
                    {
                        // Reassigning the same item republishes current and next status against
                        // the updated playlist, whose next item may have changed.
                        Cursor = Current;
                    }
                    else
                    {
                        Cursor = mPlaylistMonitor.FindItem(0);
                    }
                }
            }

            // Cleared even when the playlist was empty, so a first Reset on an empty playlist
            // still uses up the first-time flag.
            mResetFirstTime = false;
        }

        #endregion Methods
    }
}
