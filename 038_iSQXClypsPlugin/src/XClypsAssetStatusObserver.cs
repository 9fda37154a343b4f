/*
 * Tracks whether each playlist item's asset exists as an element group in the XClyps database,
 * checking one item per timer tick and cycling through the playlist. The constructor seeds a
 * status for each item ID, sets the tick interval, starts the timer and points the database
 * retriever at the configured server. Each tick takes the next item, reads its file ID through
 * XClypsPlaylistItemParser and asks VerifyAssetExistence. The result is stored in the status
 * dictionary under a lock, and AvailableStatuses reads it under the same lock. Missing IDs are
 * kept in a list so that each disappearance and each recovery is logged only once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Renlerix.Asset;
using Renlerix.Logging.ITechLogger;
using Renlerix.Time;
using Renlerix.Playlist;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace iSQXClypsPlugin
{
    [global::System.Serializable]
    internal class XClypsAssetStatusObserver : IAssetStatusObserver, IDisposable
    {
        private int mNextIndex;
        /// <summary>
        /// Keyed by playlist item ID, and also used as the lock object for every read and write of
        /// itself.
        /// </summary>
        private Dictionary<string, Renlerix.Status.IStatus> mAvailableStatuses;
        private IPlaylist mPlaylist;
        private readonly int TimerDurationBase = 10000;
        private ThreadTimer mTimer;
        private ArrayList missingAssets;
        private const string Module = "iSQXClypsPlugin";
        private const string Case = "XClypsAssetStatusObserver";

        /// <summary>
        /// Returns a fresh copy that holds only the entries set to the shared NotAvailableStatus
        /// object. The check is by reference, so the statuses created in the constructor never
        /// match until a tick has marked that item.
        /// </summary>
        public Dictionary<string, Renlerix.Status.IStatus> AvailableStatuses
        {
            get
            {
                Dictionary<string, Renlerix.Status.IStatus> temp = new Dictionary<string, Renlerix.Status.IStatus>();

                lock (mAvailableStatuses)
                {
                    foreach (string id in mAvailableStatuses.Keys)
                    {
                        if (mAvailableStatuses[id] == AssetStatus.NotAvailableStatus)
                        {
                            temp.Add(id, mAvailableStatuses[id]);
                        }
                    }
                }
                return temp;
            }
        }

        public event AssetStatusChangedEventHandler AssetStatusChanged;

        DatabaseInformationRetriever databaseInfoRetriever = new DatabaseInformationRetriever();

        public XClypsAssetStatusObserver(IPlaylist playlist)
        {
            missingAssets = new ArrayList();
            mNextIndex = 0;
            mPlaylist = playlist;

            mAvailableStatuses = new Dictionary<string, Renlerix.Status.IStatus>();
            // Item IDs must be unique, because a duplicate ID makes Add throw and the constructor
            // fail.
            foreach (IPlaylistItem item in mPlaylist.PlaylistItems)
            {
                AssetStatus available = new AssetStatus();
                mAvailableStatuses.Add(item.ID, available as Renlerix.Status.IStatus);
            }

            mTimer = new ThreadTimer();
            // Spreads a 10 second sweep over the playlist, for example 10000 / 4 items = 2500 ms
            // per tick; an empty playlist is treated as one item.
            mTimer.Duration = TimerDurationBase / Math.Max(1, mPlaylist.NumItems);
            // The interval is set once here from the item count at construction and is not
            // recalculated when the playlist changes.
            mTimer.Tick += new Tick(mTimer_Tick);
            mTimer.Start();

            databaseInfoRetriever.DataSource = ISQXClypsPlugin.sConfiguration.XClypsDatabaseServer;
        }

        //returns whether or not a group exists on the XClyps itself
        public bool VerifyAssetExistence(string id)
        {
            bool found = false;

            try
            {
                found = DoesGroupAndElementsExist(id);
            }
            catch (RepositoryException uex)
            {
                // These two socket messages mean the machine could not be reached. The asset is
                // then reported as present, and the missing list is left alone because found is
                // still false when the finally block runs.
                if (uex.Message.StartsWith("No connection could be made because the target machine actively refused it")
                    || uex.Message == "An existing connection was forcibly closed by the remote host") //Machine is turned off 
                {
                    return true;
                }
                else
                {
                    // The missing list makes the error log fire only on the first failed check of
                    // an ID, not on every sweep.
                    if (!missingAssets.Contains(id))
                    {
                        missingAssets.Add(id);
                        Logger.LogError(Module, Case, "Missing Asset with XClyps Group ID: " + id);
                    }
                }
            }
            catch (Exception)
            {
                if (!missingAssets.Contains(id))
                {
                    missingAssets.Add(id);
                    Logger.LogError(Module, Case, "Missing Asset with XClyps Group ID: " + id);
                }
            }
            finally
            {
                // Runs on every exit path. An ID leaves the missing list only after a real
                // successful lookup, which logs its recovery once.
                if (found)
                {
                    if (missingAssets.Contains(id))
                    {
                        missingAssets.Remove(id);
                        Logger.LogInfo(Module, Case, "A previously missing Asset with XClyps Group ID: " + id + " is no longer missing. Verify that it contains the same content that is in CAMIO");
                    }
                }
            }

            return found;
        }

        //check to see if the group with the given group ID exists by attempting to retrieve it
        public bool DoesGroupAndElementsExist(string id)
        {
            //FrameRates seem to be ignored in the method, but must have something, so simply defaulting to PAL
            ElementGroup grp = databaseInfoRetriever.GetElementGroupByUserDefinedId(id, Renlerix.Utility.TimeCode.FrameRates.Pal);
            // The group exists when the retriever returns a non-null group for the user-defined
            // ID.
            bool isGroupCreated = (grp == null) ? false : true;
            return isGroupCreated;
        }
        
        /// <summary>
        /// Wraps the index to zero once it has run past the end, which also covers a playlist that
        /// shrank since the last tick; for example, 3 items with index 3 goes back to 0.
        /// </summary>
        private void VerifyNextIndex()
        {
            if (mPlaylist != null)
            {
                if (mNextIndex >= mPlaylist.NumItems)
                {
                    mNextIndex = 0;
                }
            }
            else
            {
                mNextIndex = 0;
            }
        }

        /// <summary>
        /// A null status, or any status whose ID differs from NotAvailableStatus, stores the shared
        /// AvailableStatus. A matching ID stores the shared NotAvailableStatus object itself rather
        /// than the passed clone, which is what lets AvailableStatuses compare by reference.
        /// </summary>
        private void OnAssetStatusChanged(IPlaylistItem changedItem, Renlerix.Status.IStatus newStatus)
        {
            Renlerix.Status.IStatus newAssetStatus = null;

            if (newStatus != null && newStatus.ID == AssetStatus.NotAvailableStatus.ID)
            {
                newAssetStatus = AssetStatus.NotAvailableStatus;
            }
            else
            {
                newAssetStatus = AssetStatus.AvailableStatus;
            }

            lock (mAvailableStatuses)
            {
                mAvailableStatuses[changedItem.ID] = newAssetStatus;
            }
        }

        private void mTimer_Tick()
        {
            VerifyNextIndex();
            if (mPlaylist.NumItems == 0)
            {
                return;
            }
            IPlaylistItem item = mPlaylist.PlaylistItems[mNextIndex] as IPlaylistItem;
            // Advanced before the check, so a failing or null item does not hold the sweep on that
            // index.
            mNextIndex++;

            if (item != null )
            {
                string XClypsFileID = XClypsPlaylistItemParser.GetFileIDFromItem(item);
                bool exists = VerifyAssetExistence(XClypsFileID);

                if (exists)
                {
                    OnAssetStatusChanged(item, null);
                }
                else
                {
                    OnAssetStatusChanged(item, AssetStatus.NotAvailableStatus.Clone() as Renlerix.Status.IStatus);
                }
            }
        }

        /// <summary>
        /// Stops and disposes the timer so no further ticks fire; calling it again does nothing
        /// more, because the field is set to null.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);

            if (mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
                mTimer = null;
            }
        }

        /// <summary>
        /// The finalizer only stops the timer; it does not dispose it.
        /// </summary>
        ~XClypsAssetStatusObserver()
        {
            if (mTimer != null)
            {
                mTimer.Stop();
            }
        }
    }
}
