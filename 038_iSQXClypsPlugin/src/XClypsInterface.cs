/*
 * Connects over .NET Remoting to the engine's stream manager and builds per-channel objects: one
 * RemoteStream and one XClypsStreamInvestigator per stream, and a channel controller picked by
 * whether that stream is transition-enabled. Connect must fill mRemoteStreams and mInvestigators
 * before it builds controllers from them. Public commands take 1-based channel numbers, check the
 * file ID against the database for Load and Take, and forward to the matching controller. The cue
 * helpers take 0-based indexes, refresh the stream monitor, play a group, then update the
 * investigator's expected snapshots.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Playlist;
using Renlerix.Logging.ITechLogger;

namespace iSQXClypsPlugin
{
	/// <summary>
	/// Manages connection with the Clyps Engine's StreamManager, modifies the on air content.
	/// </summary>
	public class XClypsInterface
	{
		readonly string TCP_PREFIX = "tcp://";
		readonly string REMOTING_PORT = ":8866/";
		readonly string STREAM_MANAGER_SERVICE = "StreamManager";

		private string mServerAddress;

		private Logger mLogger;

		/// <summary>
		/// Becomes true only once every stream has been retrieved; a remoting failure or Disconnect
		/// sets it back to false.
		/// </summary>
		private bool mIsConnected;
		public bool IsConnected
		{
			get { return mIsConnected; }
		}

		private int mNumChannels;
		public int NumChannels
		{
			get { return mNumChannels; }
		}

		private IStreamInfo[] mStreamInfo;
		private RemoteStream[] mRemoteStreams;

		/// <summary>
		/// Refreshes the IStreamMonitor each loop.
		/// Stores StreamInfo, snapshots.
		/// </summary>
		private XClypsStreamInvestigator[] mInvestigators;

		/// <summary>
		/// Wraps the IStream interface - interacts with the Clyps Engine.
		/// </summary>
		private IChannelController[] mChannelControllers;
		
		private DatabaseInformationRetriever databaseInfoRetriever;
		
		//Set the current server on the newly created ClypsInterfaceController
		public XClypsInterface(string serverAddress)
		{
			mLogger = new Logger("ISQXClypsPlugin", "XClypsInterface");

			mNumChannels = 0;

			mServerAddress = serverAddress;

			// Two investigators are allocated here; InitializeRemoteStreams resizes the array
			// to the stream count reported by the engine.
			mInvestigators = new XClypsStreamInvestigator[2];

			databaseInfoRetriever = new DatabaseInformationRetriever();
			// Reads the static plugin configuration, so that configuration must already be loaded
			// when this object is constructed.
			databaseInfoRetriever.DataSource = ISQXClypsPlugin.sConfiguration.XClypsDatabaseServer;
		}

		public bool Connect()
		{
			try
			{
				// Order matters: controllers are built from the stream and investigator arrays
				// that this first call fills.
				InitializeRemoteStreams();
				InitializeChannelControllers();				
			}
			catch
			{
				// Any exception from either step becomes false; InitializeRemoteStreams has
				// already logged it.
				return false;
			}
			return true;
		}

		public void Disconnect()
		{
			try
			{
				// The flag is cleared first, and the loop runs to the last reported channel count;
				// exceptions are swallowed so Disconnect never throws.
				mIsConnected = false;
				for (int i = 0; i < mNumChannels; i++)
				{
					if (mInvestigators[i] != null)
					{
						mInvestigators[i].Dispose();
					}
					mInvestigators[i] = null;
					mRemoteStreams[i] = null;
					if (mStreamInfo != null)
					{
						mStreamInfo[i] = null;
					}
				}
			}
			catch (Exception){}
		}

		/// <summary>
		/// Called when the server name is changed.
		/// RemoteStream, a primitive type of the StreamMonitor, containes Group, PendingGroup, LoadTime, etc.
		/// </summary>
		public void InitializeRemoteStreams()
		{
			try
			{
				string uri = TCP_PREFIX + mServerAddress + REMOTING_PORT + STREAM_MANAGER_SERVICE;
			
				//Query the list of available IStreams from the Clyps Engine's IStreamManager
				IStreamManager iStreamManager = (IStreamManager)Activator.GetObject(typeof(IStreamManager), uri);
				// The count comes from the manager's Streams list, which is then indexed by
				// position, so slot i matches stream i.
				mNumChannels = iStreamManager.Streams.Count;

				ArrayList iStreamList = iStreamManager.Streams;

				mRemoteStreams = new RemoteStream[mNumChannels];
				mInvestigators = new XClypsStreamInvestigator[mNumChannels];
				for (int i = 0; i < mNumChannels; i++)
				{
					IStream iStream = (IStream)iStreamList[i];
					// A null entry leaves both the stream and the investigator slot null at that
					// index.
					if (iStream != null)
					{
						RemoteStream remStream = new RemoteStream(iStream);
						mRemoteStreams[i] = remStream;

						// The investigator gets the 1-based channel number, so stream index 0 is
						// channel 1.
						mInvestigators[i] = new XClypsStreamInvestigator(mRemoteStreams[i].StreamMonitor, i+1);

						mLogger.LogInfo(string.Format("Successfully Retrieved RemoteStream {0}, isTransition = {1}", i.ToString(), mRemoteStreams[i].TransitionEnabledChannel.ToString()));
					}
				}
				mIsConnected = true;				
			}
			catch (RemotingException remEx)
			{
				mLogger.LogException(remEx);
				// Only a remoting failure marks the interface disconnected; both branches log and
				// rethrow to the caller.
				mIsConnected = false;
				throw(remEx);
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
				throw(ex);
			}
		}

		public void InitializeChannelControllers()
		{
			// One controller per stream slot, each sharing this interface and the stream and
			// investigator at the same index.
			mChannelControllers = new IChannelController[mRemoteStreams.Length];

			for (int i = 0; i < mRemoteStreams.Length; i++)
			{
				if (mRemoteStreams[i].TransitionEnabledChannel)
				{
					mChannelControllers[i] = new XClypsTransitionChannelController(this, mRemoteStreams[i], mInvestigators[i]);
				}
				else
				{
					mChannelControllers[i] = new XClypsChannelController(this, mRemoteStreams[i], mInvestigators[i]);
				}
			}
		}

		/// <summary>
		/// The following functions forward these commands
		/// to the Clyps Engine via the Channel Controllers.
		/// </summary>
		public void LoadItem(string itemID, string fileID, int channel)
		{
			// Channel 1 maps to index 0; an out-of-range index throws inside the try, where it is
			// logged rather than propagated.
			int channelIndex = ChannelIndex(channel);
			try
			{
				// The file ID must resolve to an element group in the database; if it does not,
				// only an error is logged and nothing reaches the engine.
				if (IsValidGroup(fileID))
				{
					mChannelControllers[channelIndex].Load(itemID, fileID);
				}
				else
				{
					mLogger.LogError(string.Format("Deficient Asset. Cannot perform LoadItem command on playlist item with ItemID: {0}, FileID: {1}, Channel: {2}.", itemID, fileID, channel));
				}
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		public void Stop(string itemID, string fileID, int channel)
		{
			try
			{
				int channelIndex = ChannelIndex(channel);
				mChannelControllers[channelIndex].Stop(itemID, fileID);
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		public void Take(string itemID, string fileID, int channel)
		{
			try
			{
				int channelIndex = ChannelIndex(channel);
				if (IsValidGroup(fileID))
				{
					mChannelControllers[channelIndex].Take(itemID, fileID);
				}
				else
				{
					mLogger.LogError(string.Format("Deficient Asset. Cannot perform Take command on playlist item with ItemID: {0}, FileID: {1}, Channel: {2}.", itemID, fileID, channel));
				}
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		public void UnPause(string itemID, string fileID, int channel)
		{
			// Unlike the other commands, there is no try block or group check here, so any
			// exception reaches the caller.
			int channelIndex = ChannelIndex(channel);
			mChannelControllers[channelIndex].UnPause(itemID,fileID);
		}

		public bool IsValidGroup(string fileID)
		{
			bool isValid = false;
			try
			{
				// The lookup uses 25 fps, and any exception counts as an invalid group.
				ElementGroup group = databaseInfoRetriever.GetElementGroupByUserDefinedId(fileID, Renlerix.Utility.TimeCode.FrameRates.FPS_25);
				isValid = group != null;
			}
			catch{}
			return isValid;
		}

		public void CueQuickLoadedItem(string itemID, string fileID, int channelIndex)
		{
			try
			{
				// Only non-transition channels are handled. After the clip ends and the status is
				// refreshed, an empty on-air group together with a fake loaded item causes that
				// item's group to be cued. The passed IDs are then recorded as expected on air,
				// and the snapshot is marked stale.
				if (!mRemoteStreams[channelIndex].TransitionEnabledChannel)
				{
					mInvestigators[channelIndex].WaitWhileClipPlaying();
					ForceStreamUpdate(mRemoteStreams[channelIndex]);
					if (mRemoteStreams[channelIndex].Group == null 
						&& mInvestigators[channelIndex].FakeLoadedItem != null)
					{
						// The group comes from the fake item's file ID, while the snapshot below
						// records the fileID argument.
						ElementGroup group = GetGroupFromRepository(mInvestigators[channelIndex].FakeLoadedItem.FileID);
						if (group != null)
						{
							mRemoteStreams[channelIndex].PlayCue(new PublicPlayArguments(group));
							mInvestigators[channelIndex].AssignExpectedOnAirSnapshot(itemID, fileID, TakeStage.LoadedStage);
							mInvestigators[channelIndex].ClearExpectedPendingSnapshot();
							mInvestigators[channelIndex].FakeLoadedItem = null;
							mInvestigators[channelIndex].SnapshotIsUpdated = false;
						}
					}				
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void CuePendingGroupToAir(int channelIndex)
		{
			try
			{
				// The refresh runs first so PendingGroup reflects the engine; the pending group
				// goes to air only if the investigator also expects something pending.
				ForceStreamUpdate(mRemoteStreams[channelIndex]);
				if (mRemoteStreams[channelIndex].PendingGroup != null
					&& mInvestigators[channelIndex].ExpectedView.PendingAreaSnapshot != null)
				{
					PublicPlayArguments args = new PublicPlayArguments(mRemoteStreams[channelIndex].PendingGroup);
					args.ToAir = true;
					mRemoteStreams[channelIndex].PlayCue(args);
					// The expected on-air snapshot takes the IDs of the expected pending snapshot,
					// which is then cleared.
					mInvestigators[channelIndex].AssignExpectedOnAirSnapshot(
						mInvestigators[channelIndex].ExpectedView.PendingAreaSnapshot.ItemID,
						mInvestigators[channelIndex].ExpectedView.PendingAreaSnapshot.FileID,
						TakeStage.LoadedStage);
					mInvestigators[channelIndex].ClearExpectedPendingSnapshot();
					mInvestigators[channelIndex].SnapshotIsUpdated = false;
				}
			}
			catch (Exception){}
		}

		/// <summary>
		/// Needed to reference the correct IStream from the IStreamInfo list
		/// because the values are 0-based and the input is 1-based.
		/// </summary>
		public int ChannelIndex(int channelNumber)
		{
			// No range check is made: channel 0 gives -1, which fails at the array access in the
			// caller.
			return channelNumber - 1;
		}

		public ChannelView GetChannelView(int ChannelNum)
		{
			try
			{
				return mInvestigators[ChannelIndex(ChannelNum)].GetChannelView();
			}
			catch
			{
				// Any failure, including a bad channel or an unconnected interface, yields a
				// ChannelView constructed with false.
				return new ChannelView(false);
			}
		}

		public bool isTransitionChannel(int ChannelNum)
		{
			return mRemoteStreams[ChannelIndex(ChannelNum)].TransitionEnabledChannel;
		}

		public void WaitWhileClipPlaying(int channelNum)
		{
			mInvestigators[ChannelIndex(channelNum)].WaitWhileClipPlaying();
		}

		public void ForceStreamUpdate(RemoteStream rStream)
		{
			try
			{
				// A failed cast or update is logged but not rethrown, so callers continue with the
				// stream's previous status.
				IStreamMonitor2 streamMonitor = (IStreamMonitor2)rStream.StreamMonitor;

				streamMonitor.UpdateStatus();
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		public ElementGroup GetGroupFromRepository(string fileId)
		{
			try
			{
				ElementGroup group = databaseInfoRetriever.GetElementGroupByUserDefinedId(fileId, Renlerix.Utility.TimeCode.FrameRates.FPS_25);
				return group;
			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
				// Callers treat null as both lookup failure and unknown group.
				return null;
			}
		}

		public bool PauseGroupOnChannel(ElementGroup group, int channelIndex)
		{
			// When pause is disabled the answer is false, and PauseAll forces true; only in the
			// remaining case is group dereferenced, so a null group is fine when either of the
			// first two decides.
			if (!ISQXClypsPlugin.sConfiguration.EnablePause(channelIndex))
			{
				return false;
			}
			else
			{
				if (ISQXClypsPlugin.sConfiguration.PauseAll(channelIndex))
				{
					return true;
				}
				else
				{
					return group.ShowFirstFrameOnCue;
				}
			}
		}
	}
}
