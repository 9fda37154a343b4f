/*
 * Connects a playlist host to an external playout process through a local remoting interface, and
 * turns playlist commands into queued transport commands. The constructor loads the connect retry
 * settings, launches or reuses the process, connects to it, and then builds a recovery manager
 * whose two events tear down and rebuild the connection. Item commands (load, take, stop and
 * unpause) look up a file ID in the item's options and pass through XClypsTransportQueue. That
 * queue's worker thread sends commands in order and drops a duplicate pending command unless it is
 * a Stop. Two fixed channels, "1" and "2", back the channel list and the target definers, and
 * every StartPluginApplication call recreates the playlist and observer tables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using System.IO;
using System.Diagnostics;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;

namespace iSQXClypsPlugin
{
	public class XClypsTargetAgent : MarshalByRefObject, ITargetAgent
	{
		/// <summary>
		/// The path is built from the host executable's folder, so the config is read from that
		/// folder's Plugins subfolder.
		/// </summary>
		private readonly string configFilePath = Application.StartupPath + @"\Plugins\iSQXClypsPlugin.cfg";
		private readonly string pluginKeyName = "XClypsOutputPlugin";

		/// <summary>
		/// These are the retry settings for the connect loop in RestartXClypsAndRemote. The initial
		/// values match the defaults LoadConfig passes, so they stay in effect if loading throws.
		/// </summary>
		private int maximumAttemptsAtConnect = 15;
		private int delayBetweenAttemptsAtConnect = 100;

		/// <summary>
		/// The constructor parses this GUID string into the agent's identity, which TargetAgentName
		/// and GetTargetAgentNameAsString return.
		/// </summary>
		public const string XCLIPS_TARGET_AGENT_NAME = "{129F54C2-9E77-4edc-AAD7-D7B77818D463}";
		private Renlerix.Logging.ITechLogger.Logger mLogger;
		private System.Guid mTargetAgentName;
		/// <summary>
		/// Maps a channel name to its IPlaylist. Every StartPluginApplication call replaces it with
		/// an empty table, and it is set to null when the process is reported unavailable.
		/// </summary>
		private System.Collections.Hashtable mAgentPlaylist;
		private LyricTargetDefiner[] mLyricTargetDefiners;
		private XClypsTransportQueue mXClypsTransportQueue;
		/// <summary>
		/// Keyed by playlist ID, not by channel name, so two channels that share a playlist share
		/// one observer entry.
		/// </summary>
		private System.Collections.Hashtable mStatusObservers;
		private XClypsInterface mXClypsInterface;
		private XClypsRecoveryManager mRecoveryManager;

		public XClypsTargetAgent()
		{
			mTargetAgentName = new Guid(XCLIPS_TARGET_AGENT_NAME);
			mLogger = new Renlerix.Logging.ITechLogger.Logger("ISQXClypsPlugin", "XClypsTargetAgent");
			// LoadConfig must run before StartPluginApplication because the connect retry count
			// and delay it reads are used while connecting. The recovery manager is built
			// afterwards from the plugin's static configuration.
			LoadConfig();
			StartPluginApplication();
			mRecoveryManager = new XClypsRecoveryManager(ISQXClypsPlugin.sConfiguration.RestartXClypsOnCrash, ISQXClypsPlugin.sConfiguration.RestartAttempts, ISQXClypsPlugin.sConfiguration.RestartGracePeriod, ISQXClypsPlugin.sConfiguration.RestartInterval);
			mRecoveryManager.XClypsProcessUnavailable += new XClypsRecoveryManager.XClypsInformationDelegate(mRecoveryManager_XClypsProcessUnavailable);
			mRecoveryManager.ReconnectToXClypsRequest += new XClypsRecoveryManager.XClypsInformationDelegate(mRecoveryManager_ReconnectToXClypsRequest);
		}

		/// <summary>
		/// Retries ConnectStreamInterface every 200 ms and gives up after the 17th failure, when
		/// attempts reaches 16. It then calls StartPluginApplication, which builds a new transport
		/// queue if connected and resets the playlists and definers.
		/// </summary>
		private void mRecoveryManager_ReconnectToXClypsRequest(object sender)
		{
			int attempts = 0;

			mLogger.LogInfo("********** XClyps is running again. Reinitializing the XClypsTargetAgent **********");
			while (!ConnectStreamInterface())
			{
				if (attempts > 15)
				{
					mLogger.LogError("Unable to Reconnect to XClyps.");
					break;
				}

				System.Threading.Thread.Sleep(200);
				attempts++;
			}

			if (attempts <= 30)
			{
				StartPluginApplication();
			}
		}

		/// <summary>
		/// Disconnects the remoting interface and stops the queue's worker thread before dropping
		/// the queue, definers and playlist table. StartPluginApplication rebuilds these when a
		/// reconnect request arrives.
		/// </summary>
		private void mRecoveryManager_XClypsProcessUnavailable(object sender)
		{
			mLogger.LogWarning("********** XClyps is no longer running. Deactivating the XClypsTargetAgent **********");
			mXClypsInterface.Disconnect();
			mXClypsTransportQueue.Shutdown();
			mXClypsTransportQueue = null;
			mLyricTargetDefiners = null;
			mAgentPlaylist = null;
		}

		private bool ConnectStreamInterface()
		{
			// Each call replaces mXClypsInterface with a new instance for the local host, so the
			// field only ever refers to the most recent connection attempt.
			mXClypsInterface = new XClypsInterface("localhost");
			return mXClypsInterface.Connect();
		}

		private int ChannelIndex(int channel)
		{
			return channel;
		}

		/// <summary>
		/// Takes two lookups: the item's playable-item option holds a nested collection, and that
		/// collection's FilenameGuid entry holds the file ID string. The casts throw if either
		/// entry has a different option type.
		/// </summary>
		private string GetFileIDFromItem(Renlerix.Playlist.IPlaylistItem item)
		{
			Renlerix.Utility.Options.OptionCollection itemOptions = item.OptionCollection;
			Renlerix.Utility.Options.OptionCollectionOption fileOptions = (Renlerix.Utility.Options.OptionCollectionOption)itemOptions[PlaylistMediaItem.PlayableItemOptionID];
			Renlerix.Utility.Options.OptionCollection fileOptionValues = fileOptions.Value;
			Renlerix.Utility.Options.StringOption fileIDOption = (Renlerix.Utility.Options.StringOption)fileOptionValues[Renlerix.Asset.BasePlayableItem.FilenameGuid];
			return fileIDOption.Value;
		}
		#region ITargetAgent Members

		public void ActivateTransition(string itemId, string transitionName, int Channel)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string ActiveTransition(string itemId, int Channel)
		{
			return String.Empty;
		}

		/// <summary>
		/// Disconnects the interface, shuts down the queue if one exists, and then shuts down the
		/// recovery manager.
		/// </summary>
		public void ClosePlugin()
		{
			mXClypsInterface.Disconnect();
			if (mXClypsTransportQueue != null)
				mXClypsTransportQueue.Shutdown();
			mRecoveryManager.Shutdown();
		}

		public System.Collections.ArrayList GetChannels()
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			// Produces the two channel names "1" and "2", which match the two definers built in
			// StartPluginApplication.
			for (int i = 1; i <= 2; i++)
			{
				items.Add(i.ToString());
			}
			return items;
		}

		public string GetDisplayName()
		{
			return "XClyps";
		}

		/// <summary>
		/// yourUpdateCounter is not read; the statuses come straight from the current channel view.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> GetItemStatuses(int Channel, int yourUpdateCounter)
		{
			Dictionary<string, string> ret = new Dictionary<string, string>();
			ChannelView view = null;
			if (mXClypsInterface != null)
			{
				view = mXClypsInterface.GetChannelView(Channel);
			}
			if (view != null)
			{
				// Keeps the first snapshot per item ID on the requested channel and skips later
				// ones for the same item, so Add never meets a duplicate key.
				foreach (ChannelAreaSnapshot s in view.AreaSnapshots)
				{
					if (s != null && s.Channel == Channel && !ret.ContainsKey(s.ItemID))
					{
						ret.Add(s.ItemID, s.TakeStage);
					}
				}
				// When the pending area is loaded and the on-air area is paused, the pending
				// item's status is blanked, overwriting any stage set above.
				if (view.PendingAreaSnapshot != null && view.OnAirAreaSnapshot != null && view.PendingAreaSnapshot.TakeStage == "Loaded" && view.OnAirAreaSnapshot.TakeStage == "Paused")
				{
					ret[view.PendingAreaSnapshot.ItemID] = "";
				}
			}
			return ret;
		}

		public System.IO.MemoryStream GetOutputTypeBitmap()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetSceneDesc(string itemId, int Channel)
		{
			return string.Empty;
		}

		public string GetSceneName(string itemId, int Channel)
		{
			return string.Empty;
		}

		public System.Collections.Generic.List<string> GetSceneTransitions(string itemId, int channel)
		{
			return new List<string>();
		}

		public string GetTargetAgentNameAsString()
		{
			return mTargetAgentName.ToString();
		}

		/// <summary>
		/// "1" maps to index 0 and "2" to index 1; any other name falls back to the first definer.
		/// </summary>
		public Renlerix.Target.TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName)
		{
			if (UniqueChannelName == "1")
			{
				return mLyricTargetDefiners[0];
			}
			if (UniqueChannelName == "2")
			{
				return mLyricTargetDefiners[1];
			}
			return mLyricTargetDefiners[0];
		}

		public Renlerix.Target.TargetDefiner[] GetTargetDefinitions()
		{
			return mLyricTargetDefiners;
		}

		public System.Collections.Generic.Dictionary<string, Renlerix.Status.IStatus> GetUnavailableItems(string PlaylistID)
		{
			if (mStatusObservers != null && mStatusObservers.ContainsKey(PlaylistID))
			{
				XClypsAssetStatusObserver observer = (XClypsAssetStatusObserver)mStatusObservers[PlaylistID];
				// Returns the observer's AvailableStatuses. A playlist with no observer, or a call
				// made before the table exists, gets an empty dictionary.
				return observer.AvailableStatuses;
			}
			return new Dictionary<string, Renlerix.Status.IStatus>();
		}

		public int GetUpdateCounter(int channel)
		{
			return 0;
		}

		/// <summary>
		/// Returns true as soon as the command is queued. The transport call runs later on the
		/// queue's worker thread, which only logs its failures.
		/// </summary>
		public bool LoadItem(Renlerix.Playlist.IPlaylistItem theItem)
		{
			string fileID = GetFileIDFromItem(theItem);
			mXClypsTransportQueue.SetCommand("LoadItem", theItem.ID, fileID, theItem.PhysicalChannel);
			return true;
		}

		public bool SetAgentPlaylist(string UniqueChannelName, Renlerix.Playlist.IPlaylist ThePlaylist)
		{
			try
			{
				// Replaces any playlist already stored for the channel and then creates its
				// observer. An exception in either step, including a null table, yields false
				// instead of propagating.
				if (mAgentPlaylist.ContainsKey(UniqueChannelName))
				{
					mAgentPlaylist.Remove(UniqueChannelName);
				}
				mAgentPlaylist.Add(UniqueChannelName, ThePlaylist);
				CreateAssetStatusObserver(UniqueChannelName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public Renlerix.Asset.IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName)
		{
			// Because observers are keyed by playlist ID, registering the same playlist again
			// removes and disposes the old observer before storing the new one.
			IPlaylist playlist = (IPlaylist)mAgentPlaylist[UniqueChannelName];
			XClypsAssetStatusObserver statusObserver = new XClypsAssetStatusObserver(playlist);
			if (mStatusObservers.Contains(playlist.ID))
			{
				XClypsAssetStatusObserver oldObserver = (XClypsAssetStatusObserver)mStatusObservers[playlist.ID];
				mStatusObservers.Remove(playlist.ID);
				oldObserver.Dispose();
			}
			mStatusObservers.Add(playlist.ID, statusObserver);
			return statusObserver;
		}

		public void SpecificStop(Renlerix.Playlist.IPlaylistItem theItem)
		{
			string fileID = GetFileIDFromItem(theItem);
			mXClypsTransportQueue.SetCommand("Stop", theItem.ID, fileID, theItem.PhysicalChannel);
		}

		public bool StartPluginApplication()
		{
			// Returns false only when an exception is thrown; a failed connection is logged but
			// the method still returns true.
			bool connectionToXClypsRemotingEstablished = false;
			try
			{
				connectionToXClypsRemotingEstablished = false;

				//first we need to kill the xclyps process and start an xclyps process with remoting

				if (ISQXClypsPlugin.sConfiguration.StartXClyps)
					RestartXClypsAndRemote();

				//now connect our stream interface object to the remoting xclyps process
				if (mXClypsInterface == null || !mXClypsInterface.IsConnected)
				{
					// A still-connected interface is reused. Otherwise ConnectStreamInterface
					// makes one more attempt here, on top of any retries RestartXClypsAndRemote
					// already made.
					connectionToXClypsRemotingEstablished = ConnectStreamInterface();
				}
				else
				{
					connectionToXClypsRemotingEstablished = true;
				}

				if (connectionToXClypsRemotingEstablished)
				{
					mLogger.LogInfo("Successfully Connected to XClyps");
					XClypsRemotingTransportTool transportTool = new XClypsRemotingTransportTool(mXClypsInterface);
					// Each successful call creates a new transport queue, which starts its own
					// worker thread.
					mXClypsTransportQueue = new XClypsTransportQueue(transportTool);
				}
				else
				{
					mLogger.LogWarning("Unable to connect to XClyps, check if XClyps is running.");
				}

			}

			catch (Exception e)
			{
				// Something went wrong while launching XClyps.
				// Let iSQ know.
				mLogger.LogException(e);
				return false;
			}
			finally
			{
				// The finally block runs even after an exception, so the playlist and observer
				// tables and both definers are always recreated, dropping any playlists registered
				// earlier.
				mAgentPlaylist = new System.Collections.Hashtable();
				mStatusObservers = new System.Collections.Hashtable();

				mLyricTargetDefiners = new LyricTargetDefiner[2];
				for (int i = 1; i <= mLyricTargetDefiners.Length; i++)
				{
					// Channel numbers 1 and 2 become definer indexes 0 and 1, with names "1" and
					// "2" and display text "Channel 1" and "Channel 2".
					LyricChannelDefiner channelDefiner = new LyricChannelDefiner(i, i.ToString(), false, "Channel " + (i.ToString()));
					mLyricTargetDefiners[i - 1] = new LyricTargetDefiner(channelDefiner);
				}


			}


			return true;
		}

		/// <summary>
		/// There are three cases. If no process is running, it is launched. If one is running from
		/// the configured path, it is left alone and only connected to. If one is running from any
		/// other path, a dialog asks whether to kill and relaunch it; a refusal terminates this
		/// host process. Only the first process found by name is checked.
		/// </summary>
		public void RestartXClypsAndRemote()
		{
			bool started = false;
			Process[] p = Process.GetProcessesByName("XClyps");

			if (p.Length > 0)
			{
				string ProcessPath = p[0].MainModule.FileName;
				if (ProcessPath != ISQXClypsPlugin.sConfiguration.XClypsAppPath)
				{
					KillXClypsDialog dialog = new KillXClypsDialog();
					dialog.ShowDialog();//show the dialog
					if (dialog.DialogResult == DialogResult.OK)
					{
						// Polls until the killed process has exited so that the relaunch below
						// does not overlap it.
						p[0].Kill();
						while (!p[0].HasExited)
							System.Threading.Thread.Sleep(System.Int32.Parse("1"));
						started = true;
					}
					else
					{
						Process.GetCurrentProcess().Kill();//crash the plugin as it does not have authority
					}
				}
			}
			else
			{
				started = true;
			}

			if (started)
			{
				// The working directory is set to the executable's own folder, so the launched
				// process starts from its install location.
				ProcessStartInfo info = new ProcessStartInfo(ISQXClypsPlugin.sConfiguration.XClypsAppPath);
				info.WorkingDirectory = Path.GetDirectoryName(ISQXClypsPlugin.sConfiguration.XClypsAppPath);
				Process.Start(info);  //using Application.ExecutePath causes the system to load itself into itself, quite an issue, that results in this exe not working
				// This static flag on the recovery manager marks that this agent launched the
				// process.
				XClypsRecoveryManager.XClypsStartedByService = true;
			}


			// Sleeps before every attempt. With the defaults of 15 attempts and 100 ms, it stops
			// after about 1.5 s of sleeping plus the time spent connecting.
			int connectionAttempts = 0;

			do
			{
				System.Threading.Thread.Sleep(delayBetweenAttemptsAtConnect);
				connectionAttempts++;
			}
			while (!ConnectStreamInterface() && connectionAttempts < maximumAttemptsAtConnect);
		}

		public void Stop(Renlerix.Playlist.IPlaylistItem theItem)
		{
			string fileID = GetFileIDFromItem(theItem);
			mXClypsTransportQueue.SetCommand("Stop", theItem.ID, fileID, theItem.PhysicalChannel);
		}

		/// <summary>
		/// args[0] holds the playlist item for every command except "UnpauseAll", where it holds an
		/// int passed to Unpause. "EffectLoad" and "SpecificStop" reuse the load and stop paths,
		/// and unknown names do nothing.
		/// </summary>
		public void SubmitCommand(string commandName, object[] args)
		{
			Renlerix.Playlist.IPlaylistItem theItem = null;
			if (commandName != "UnpauseAll")
				theItem = (IPlaylistItem)args[0];
			switch (commandName)
			{
				case "EffectLoad":
					LoadItem(theItem);
					break;
				case "LoadItem":
					LoadItem(theItem);
					break;
				case "Take":
					Take(theItem);
					break;
				case "UnpauseAll":
					Unpause(theItem, (int)args[0]);
					break;
				case "Unpause":
					Unpause(theItem, theItem.PhysicalChannel);
					break;
				case "SpecificStop":
					Stop(theItem);
					break;
				case "Stop":
					Stop(theItem);
					break;
			}
		}

		public object SubmitQuery(string queryName, object[] args)
		{
			return new object();
		}

		/// <summary>
		/// The effect names and durations are ignored; this queues the same Take as the
		/// single-argument overload.
		/// </summary>
		public void Take(Renlerix.Playlist.IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration)
		{
			string fileID = GetFileIDFromItem(theItem);
			mXClypsTransportQueue.SetCommand("Take", theItem.ID, fileID, theItem.PhysicalChannel);
		}

		public void Take(Renlerix.Playlist.IPlaylistItem theItem)
		{
			string fileID = GetFileIDFromItem(theItem);
			mXClypsTransportQueue.SetCommand("Take", theItem.ID, fileID, theItem.PhysicalChannel);
		}

		public System.Guid TargetAgentName
		{
			get
			{
				return mTargetAgentName;
			}
		}

		public event Renlerix.BoolStringDelegate TargetAvailable;

		/// <summary>
		/// theItem is not used. The queue receives "-1" as both the item and file ID, with count in
		/// the channel slot, and the worker still sends it because "-1" is not empty.
		/// </summary>
		public void Unpause(Renlerix.Playlist.IPlaylistItem theItem, int count)
		{
			mXClypsTransportQueue.SetCommand("Unpause", "-1", "-1", count);
		}

		#endregion

		#region ITargetAgent Members


		public event EventHandler DataUpdated;


		#endregion

		#region Configuration
		/// <summary>
		/// Reads MaximumAttemptsAtConnect and DelayBetweenAttemptsAtConnect from the
		/// ConnectionParameters subkey under the plugin key, passing 15 and 100 as defaults. Any
		/// exception is logged, and the fields keep their initial values.
		/// </summary>
		private void LoadConfig()
		{
			try
			{
				// Create a settings file
				Star.SettingsXpress.SettingsFile.Create(configFilePath);

				// Store the settings in the subkey XClypsOutputPlugin
				Star.SettingsXpress.SettingsKey masterSettingsKey = Star.SettingsXpress.SettingsFile.Settings.CreateSubKey(pluginKeyName);

				// Store our settings in this subkey
				// This facilitates the ability to store different settings for more than one plugin in the same file-based repository
				Star.SettingsXpress.SettingsKey pluginSettingsKey = masterSettingsKey.CreateSubKey("ConnectionParameters");

				maximumAttemptsAtConnect = pluginSettingsKey.GetSetting("MaximumAttemptsAtConnect", 15);
				delayBetweenAttemptsAtConnect = pluginSettingsKey.GetSetting("DelayBetweenAttemptsAtConnect", 100);
				mLogger.LogInfo(String.Format("Connection Parameters - MaximumAttemptsAtConnect = {0} | DelayBetweenAttemptsAtConnect = {1}", maximumAttemptsAtConnect, delayBetweenAttemptsAtConnect));
			}
			catch (Exception e)
			{
				mLogger.LogError("Exception thrown when attempting to load Connection Parameters from configuration file.");
				mLogger.LogException(e);
			}
		}

		#endregion

	}
}
