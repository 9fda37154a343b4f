/*
 * Drives one XClyps transition channel through its remote stream. Load cues an element group into
 * the pending buffer, Take puts the pending group to air, Stop blacks out the buffers, and UnPause
 * resumes a paused on-air group. Load and Take refresh the stream state through XClypsInterface
 * before reading it. Each command records in the investigator what the channel should now show,
 * clears its SnapshotIsUpdated flag and, for Load and Take, maps the item ID to the file ID. Every
 * command catches and logs its own exceptions, so callers never see a failure.
 */
using System;
using Renlerix.Logging;
using ITechLogger = Renlerix.Logging.ITechLogger;
using Renlerix.Playlist;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using System.Threading;

namespace iSQXClypsPlugin
{
    public class XClypsTransitionChannelController : IChannelController
    {
        private ITechLogger.Logger mLogger;
        private XClypsInterface mInterface;
        private RemoteStream mRemoteStream;
        private XClypsStreamInvestigator mInvestigator;

        public XClypsTransitionChannelController(XClypsInterface xInterface, RemoteStream rStream, XClypsStreamInvestigator investigator)
        {
            mLogger = new ITechLogger.Logger("ISQXClypsPlugin", "XClypsTransitionChannelController");
            mInterface = xInterface;
            mRemoteStream = rStream;
            mInvestigator = investigator;
        }

        /// <summary>
        /// When the repository has no group for the file ID, the load ends with only an error log
        /// line.
        /// </summary>
        public void Load(string itemID, string fileID)
        {
            try
            {
                ElementGroup groupToPlay = mInterface.GetGroupFromRepository(fileID);
                // Refreshed before Status is read, so the queued check sees the stream's current
                // state.
                mInterface.ForceStreamUpdate(mRemoteStream);

                PublicPlayArguments args = new PublicPlayArguments(groupToPlay);
                if (groupToPlay != null)
                {
                    StreamStatus status = mRemoteStream.Status;
                    // While the stream is queued, the group is only parked in PrePendingGroup, and
                    // Take cues it later.
                    if (status == StreamStatus.Queued)
                    {
                        mRemoteStream.PrePendingGroup = groupToPlay;
                    }
                    else
                    {
                        // ToAir false cues the group into the pending buffer without putting it to
                        // air.
                        args.ToAir = false;
                        mRemoteStream.PlayCue(args);
                    }

                    // The expected pending snapshot is recorded at LoadedStage whether the group
                    // was parked or cued.
                    mInvestigator.AssignExpectedPendingSnapshot(itemID, fileID, TakeStage.LoadedStage);
                    mLogger.LogInfo(String.Format("Successfully Completed Command: LoadItem, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));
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
                mInterface.ForceStreamUpdate(mRemoteStream);
                
                PublicPlayArguments args;
                // In the queued state the parked group must first be cued to pending before it can
                // be taken; with no parked group, nothing is played.
                if (mRemoteStream.Status == StreamStatus.Queued)
                {
                    if (mRemoteStream.PrePendingGroup != null)
                    {
                        args = new PublicPlayArguments(mRemoteStream.PrePendingGroup);
                        args.ToAir = false;
                        mRemoteStream.PrePendingGroup = null;
                        mRemoteStream.PlayCue(args);
                        // Polls the refreshed stream until the cued group shows up as pending,
                        // trying at most 100 times with a 1 ms sleep between tries.
                        for (int i = 0; i < 100; i++)
                        {
                            mInterface.ForceStreamUpdate(mRemoteStream);
                            
                            if (mRemoteStream.PendingGroup != null)
                                break;
                            Thread.Sleep(1);
                        }

                        if (mRemoteStream.PendingGroup != null)
                        {
                            // PauseGroupOnChannel receives the investigator's channel minus one,
                            // so channel 2 is passed as 1. When it returns true, the group is cued
                            // again to air with its first frame shown and expected at PauseStage.
                            // Otherwise TransitionPlay starts it and it is expected at
                            // StartedStage.
                            if (mInterface.PauseGroupOnChannel(mRemoteStream.PendingGroup, mInvestigator.Channel - 1))
                            {
                                args.ToAir = true;
                                args.Group.ShowFirstFrameOnCue = true;
                                mRemoteStream.PlayCue(args);
                                
                                mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.PauseStage);
                            }
                            else
                            {
                                mRemoteStream.TransitionPlay();
                                
                                mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.StartedStage);
                            }
                        }
                        else //the pre-pending group finished transitioning early
                        {
                            // This branch assigns no expected on-air snapshot; only the flag and
                            // the mapping below are updated.
                            if (mInterface.PauseGroupOnChannel(args.Group, mInvestigator.Channel - 1))
                            {
                                args.ToAir = true;
                                args.Group.ShowFirstFrameOnCue = true;
                                mRemoteStream.PlayCue(args);
                            }
                            else //Not a Dynamic Graphic
                            {                                    
                                mRemoteStream.StartPlay();
                            }
                        }
                    }
                }
                else
                {
                    // Outside the queued state only a group that is already pending can be taken;
                    // if there is none, no play call is made.
                    if (mRemoteStream.PendingGroup != null)
                    {
                        if (mInterface.PauseGroupOnChannel(mRemoteStream.PendingGroup, mInvestigator.Channel - 1))
                        {
                            args = new PublicPlayArguments(mRemoteStream.PendingGroup);
                            args.ToAir = true;
                            args.Group.ShowFirstFrameOnCue = true;
                            mRemoteStream.PlayCue(args);

                            mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.PauseStage);
                        }
                        else
                        {
                            mRemoteStream.TransitionPlay();

                            mInvestigator.AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.StartedStage);
                        }
                    }
                }
                // These bookkeeping steps and the log line run on every path through Take that did
                // not throw.
                mInvestigator.SnapshotIsUpdated = false;
                mInvestigator.AddToMappingDictionary(itemID, fileID);
                mLogger.LogInfo(String.Format("Successfully Completed Command: Take, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));
                // Holds the calling thread for 400 ms before Take returns.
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
                bool stopped = false;
                
                // Captured before the expected on-air snapshot is cleared, because it decides
                // whether the pending item is loaded again afterwards.
                if (mInvestigator.ExpectedView.OnAirAreaSnapshot != null)
                    stopped = true;
                
                // The buffers are blacked out whether or not anything was expected on air.
                mRemoteStream.BlackOutBuffers();
                mInvestigator.ClearExpectedOnAirSnapshot();
                mInvestigator.SnapshotIsUpdated = false;
                mLogger.LogInfo(String.Format("Successfully Completed Command: Stop, ItemID: {0}, FileID: {1}, Channel: {2}", itemID, fileID, mInvestigator.Channel));
                // After an on-air item is stopped, the expected pending item goes back through
                // Load, which cues its group again and records it again as pending.
                if ( stopped)
                    Load (mInvestigator.ExpectedView.PendingAreaSnapshot.ItemID, mInvestigator.ExpectedView.PendingAreaSnapshot.FileID);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        public void UnPause(string itemID, string fileID)
        {
            //XClyps Unpause is sent before trying to verify the onAirView on the XClypsPlg. As a result unpause should only be 
            //sent if the previous onAir view was on a pause state. If there was no onAir view then unpause will not do anything anyway
            try
            {
                ChannelAreaSnapshot onAir = mInvestigator.ActualView.OnAirAreaSnapshot;
                // The take stage is held as text in the snapshot, so it is compared with the
                // enum's name. A null actual on-air snapshot throws here, and the catch only logs
                // it.
                if (onAir.TakeStage == TakeStage.PauseStage.ToString())
                {
                    mRemoteStream.StartPlay();
                    // Unpause carries "-1" as its IDs, so the paused on-air item is the one expected.
                    mInvestigator.AssignExpectedOnAirSnapshot(onAir.ItemID, onAir.FileID, TakeStage.StartedStage);
                    mInvestigator.SnapshotIsUpdated = false;
                    mLogger.LogInfo(String.Format("Successfully Completed Command: Unpause, Channel: {0}", mInvestigator.Channel));
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }
    }
}
