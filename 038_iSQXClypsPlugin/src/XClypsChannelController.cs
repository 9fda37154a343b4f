using System;
using System.Linq;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Playlist.PlaylistService.Interop.ElementInteraction;
using Renlerix.Asset;
using Renlerix.Solsavel.Shared.ElementEngineCommon.Interop;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.UserSession.Interop;
using Renlerix.Solsavel.Shared.RepositoryCommon.Interop;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.Shared;
using Renlerix.Isq.Shared.Interop;
using System.Threading;
using Renlerix.Solsavel.Shared.UserSession;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Playlist;
using Renlerix;
using Renlerix.Utility;
using Renlerix.Time;
using Renlerix.Solsavel.Shared.PublicStreams;
using System.Windows.Forms;
using Renlerix.Playlist.SessionFolder.Service;
using Renlerix.Logging.ITechLogger;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Utility.Logging;
using Renlerix.Isq.HealthStatusLib;
using Logger = Renlerix.Logging.ITechLogger.Logger;

namespace iSQXClypsPlugin
{
    /// <summary>
    /// Handles commands submitted from playout thread and issues commands to the XClyps.
    /// </summary>
    public class XClypsChannelController : IChannelController
    {
        private Logger mLogger;
        private XClypsInterface mInterface;
        private RemoteStream mRemoteStream;
        private XClypsStreamInvestigator mInvestigator;

        /// <summary>
        /// The controller holds no state of its own; the investigator records what is expected on
        /// air and pending, so every command must update it after driving the stream.
        /// </summary>
        public XClypsChannelController(XClypsInterface xInterface, RemoteStream rStream, XClypsStreamInvestigator investigator)
        {
            mLogger = new Logger("ISQXClypsPlugin", "XClypsChannelController");
            mInterface = xInterface;
            mRemoteStream = rStream;
            mInvestigator = investigator;
        }

        public void Load(string itemID, string fileID)
        {
            try
            {
                //First get the XClyps group and create the play arguments
                ElementGroup xClypsGroup = mInterface.GetGroupFromRepository(fileID);

                // Refresh the stream before reading its Group and Status below, so the cue
                // decision uses current engine state.
                mInterface.ForceStreamUpdate(mRemoteStream);

                PublicPlayArguments playMessage = new PublicPlayArguments(xClypsGroup);

                // A null group means the file ID was not found; nothing is cued or recorded, only
                // an error is logged.
                if (xClypsGroup != null)
                {
                    // Channels are numbered from 1 here while the configuration is indexed from 0.
                    if (ISQXClypsPlugin.sConfiguration.CueLoadedItems(mInvestigator.Channel - 1))
                    {
                        // Cue for real only when the stream is idle, already holding a cue, or
                        // nothing is on air either actually or expectedly; otherwise cueing would
                        // disturb the item on air.
                        if(mRemoteStream.Group == null || 
                            mRemoteStream.Status == StreamStatus.eCued ||
                            mInvestigator.ActualView.OnAirAreaSnapshot == null &&
                            mInvestigator.ExpectedView.OnAirAreaSnapshot == null)
                        {
                            mRemoteStream.PlayCue(playMessage);
                            mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.LoadedStage);
                        }
                        else
                        {
                            // When a real cue is not possible, the item is remembered as loaded
                            // without touching the engine, and Take plays it directly later.
                            mInvestigator.FakeLoadedItem = new ItemIDMap(itemID, fileID);
                            mInvestigator.AssignExpectedPendingSnapshot(itemID, fileID, TakeStage.LoadedStage);
                        }
                    }
                    else 
                    {
                        mInvestigator.FakeLoadedItem = new ItemIDMap(itemID, fileID);
                        mInvestigator.AssignExpectedPendingSnapshot(itemID, fileID, TakeStage.LoadedStage);
                    }

                    mLogger.LogInfo(String.Format("Successfully Completed Command: LoadItem, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));
                    
                    // Marking the snapshot stale makes the investigator re-read the engine before
                    // trusting its views.
                    mInvestigator.SnapshotIsUpdated = false;
                    mInvestigator.AddToMappingDictionary(itemID, fileID);
                }
                else
                {
                    mLogger.LogError(String.Format("Failed to LoadItem: {0}, with FileID: {1}. No groups with that FileID exist on the XClyps machine", itemID, fileID));
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        public void Take(string itemID, string fileID)
        {
            try
            {
                // Status must be fresh, since a stale eCued would start the wrong group or none.
                mInterface.ForceStreamUpdate(mRemoteStream);

                TakeStage takeStage;

                if (ISQXClypsPlugin.sConfiguration.CueLoadedItems(mInvestigator.Channel - 1))
                {
                    //If the group is already cued, start the group 
                    if (mRemoteStream.Status == StreamStatus.eCued)
                    {
                        // The group already cued by Load is started in place, so no repository
                        // lookup is needed.
                        mRemoteStream.StartPlay();
                        takeStage = TakeStage.StartedStage;
                    }
                    else
                    {
                        ElementGroup xClypsGroup = mInterface.GetGroupFromRepository(fileID);

                        PublicPlayArguments playMessage = new PublicPlayArguments(xClypsGroup);

                        //Check if group needs to be in a paused state
                        if (mInterface.PauseGroupOnChannel(xClypsGroup, mInvestigator.Channel - 1))
                        {
                            //Set the playmessage so the group will be paused on Play()
                            playMessage.Group.ShowFirstFrameOnCue = true;
                            // PlayCue with ShowFirstFrameOnCue leaves the group holding its first
                            // frame, which UnPause later starts.
                            mRemoteStream.PlayCue(playMessage);
                            //Tell the Investigator that the expected OnAirSnapshot is pause stage
                            takeStage = TakeStage.PauseStage;
                        }
                        else
                        {
                            mRemoteStream.Play(playMessage);
                            //Tell the Investigator that the expected OnAirSnapshot is started stage
                            takeStage = TakeStage.StartedStage;
                        }
                    }
                }
                else
                {
                    ElementGroup xClypsGroup = mInterface.GetGroupFromRepository(fileID);

                    PublicPlayArguments playMessage = new PublicPlayArguments(xClypsGroup);

                    //Check if group needs to be in a paused state
                    if (mInterface.PauseGroupOnChannel(xClypsGroup, mInvestigator.Channel - 1))
                    {
                        //Set the playmessage so the group will be paused on Play()
                        playMessage.Group.ShowFirstFrameOnCue = true;
                        mRemoteStream.PlayCue(playMessage);
                        //Tell the Investigator that the expected OnAirSnapshot is pause stage
                        takeStage = TakeStage.PauseStage;
                    }
                    else
                    {
                        mRemoteStream.Play(playMessage);
                        //Tell the Investigator that the expected OnAirSnapshot is started stage
                        takeStage = TakeStage.StartedStage;
                    }
                }
                //If item was fake cued, make sure it's not any more
                if(mInvestigator.FakeLoadedItem != null && mInvestigator.FakeLoadedItem.ItemID == itemID)
                {
                    mInvestigator.FakeLoadedItem = null;
                }

                mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, takeStage);
                mInvestigator.SnapshotIsUpdated = false;
                mInvestigator.AddToMappingDictionary(itemID, fileID);

                mLogger.LogInfo(String.Format("Successfully Completed Command: Take, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));

                //Pause thread to respect XClyps's internal limitation of only being able to handle so many commands per second
                Thread.Sleep(400);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        public void Stop(string itemID, string fileID)
        {
            try
            {
                // Removes NDI Frame in Graphics Buffer
                mRemoteStream.BlackOutBuffers();

                mInvestigator.ClearExpectedOnAirSnapshot();
                mInvestigator.SnapshotIsUpdated = false;

                mLogger.LogInfo(String.Format("Successfully Completed Command: Stop, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));

                //If, for some reason, called when there should a cued (but not taken) item, then cue the correct item
                if (ISQXClypsPlugin.sConfiguration.CueLoadedItems(mInvestigator.Channel - 1)) //interface::: Configuration value, If "Yes"
                {
                    // Re-cues whatever is expected pending; this throws if no pending snapshot
                    // exists, and the catch only logs it.
                    mInterface.CueQuickLoadedItem(mInvestigator.ExpectedView.PendingAreaSnapshot.ItemID, mInvestigator.ExpectedView.PendingAreaSnapshot.FileID, mInvestigator.Channel - 1);
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }
        
        public void UnPause(string itemID, string fileID)
        {
            try
            {
                // Start is sent only when the engine actually reports the pause stage; the stage
                // is compared as its string name.
                ChannelAreaSnapshot onAir = mInvestigator.ActualView.OnAirAreaSnapshot;
                if (onAir.TakeStage == TakeStage.PauseStage.ToString()) //interface::: Circumvents a bug requiring an unpause command to initiate graphic
                {
                    mRemoteStream.StartPlay();
                    // Unpause carries "-1" as its IDs, so the paused on-air item is the one expected.
                    mInvestigator.AssignExpectedOnAirSnapshot(onAir.ItemID, onAir.FileID, TakeStage.StartedStage);
                    mInvestigator.SnapshotIsUpdated = false;
                    mLogger.LogInfo(String.Format("Successfully Completed Command: Unpause, Channel: {0}", mInvestigator.Channel));
                }
            }
            catch(Exception e)
            {
                mLogger.LogException(e);
            }
        }
    }    
}
