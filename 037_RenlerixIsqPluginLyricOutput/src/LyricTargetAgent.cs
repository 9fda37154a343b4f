using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Renlerix;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Asset;
using Renlerix.Status;
using Renlerix.Playlist;
using Renlerix.Target;
using Renlerix.Options;
using Renlerix.Utility.Options;
using Renlerix.Isq.Plugin.LyricOutput;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;

using ISQLyricPlugin = Renlerix.Isq.Plugin.LyricOutput.ISQLyricPlugin;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	/// <summary>
	/// The LyricTargetAgent class is the main class for the ISQ plug-in associated with
	/// Lyric systems. 
	/// </summary>
	public class LyricTargetAgent : MarshalByRefObject, ITargetAgent
	{
        // The Lyric Remote interface(s)
        LyricInterface mLyricInterface = null;
        
        /// <summary>
        /// These arrays, the hashtables and the transport queue are rebuilt by
        /// StartPluginApplication and set to null when the process becomes unavailable, so calls
        /// made between those two points can throw NullReferenceException.
        /// </summary>
        LyricTargetDefiner[] mTargetDefiners = null;
        
        LyricChannelDefiner[] mLyricChannels = null;
        
        Hashtable mStatusObservers = null;

		//A ilst of the current playlists
        Hashtable mAgentPlaylist = null;

        Guid      mTargetAgentName = new Guid("{8FB38E1E-CA37-43A7-83CA-113D40BCC395}");

        LyricRecoveryManager mRecoveryManager = null;
		
        // The lock object for the crash recovery functionality
        Object mLyricCrashRecoveryLock = null;

        LyricTransportQueue mLyricTransportQueue = null;

        #region Define Events
		public event BoolStringDelegate TargetAvailable;

		/// <summary>
		/// This event is raised whenever the Lyric interface has been polled.
		/// </summary>
		public event EventHandler DataUpdated;
		#endregion

        public LyricTargetAgent()
		{
            // The lock must exist before the recovery handlers are attached, because they lock on
            // it.
            mLyricCrashRecoveryLock = new Object();

            // This runs before the recovery manager exists, so the null check inside
            // StartPluginApplication skips setting LyricWasAlive here; the next step sets it
            // instead.
            StartPluginApplication();

            // Create a new Lyric Recovery Manager with setting information loaded from the Configuration class
            mRecoveryManager = new LyricRecoveryManager(Configuration.PluginConfiguration.Instance.CrashRecovery_AutoRestart,
                                                        Configuration.PluginConfiguration.Instance.CrashRecovery_RestartAttempts,
                                                        Configuration.PluginConfiguration.Instance.CrashRecovery_RestartGraceTime * 1000, // Grace Time needs to be in milliseconds
                                                        Configuration.PluginConfiguration.Instance.CrashRecovery_RestartInterval * 1000d); //  Interval needs to be in milliseconds

            // since we've just initialized the mRecoveryManager, LyricWasAlive should be true - otherwise we won't attempt to restart
            mRecoveryManager.LyricWasAlive = true;

            // Setup the recovery Event Handlers
            mRecoveryManager.RestartLyricRequest += new LyricRecoveryManager.LyricInformationDelegate(mRecoveryManager_RestartLyricRequest);
            mRecoveryManager.LyricProcessUnavailable += new LyricRecoveryManager.LyricInformationDelegate(mRecoveryManager_LyricProcessUnavailable);
		}

        private void mRecoveryManager_LyricProcessUnavailable(object sender)
        {
            // Teardown happens under the same lock that GetItemStatuses holds, so a status read
            // never sees the state half cleared.
            lock (mLyricCrashRecoveryLock)
            {
                mLyricInterface.Disconnect();
                // The queue is shut down before being dropped, so any queued commands are not
                // delivered to the old process.
                mLyricTransportQueue.Shutdown();
                mLyricTransportQueue = null;
                mTargetDefiners = null;
                mLyricChannels = null;
                mStatusObservers = null;
                mAgentPlaylist = null;
            }
        }

        private void mRecoveryManager_RestartLyricRequest(object sender)
        {
            // Restarting rebuilds the interface, queue, channels and hashtables, so playlists and
            // observers registered earlier are lost and must be set again.
            StartPluginApplication();
        }

		#region ITargetAgent Members

        /// <summary>
        /// Emit query commands to the Lyric interface.  These queries are only valid in LyricUI mode.
        /// "NextMessage" -  asks LyricUI for the next message in the list (wraps around if at the end of the list)
        /// "PreviousMessage" - asks LyricUI for the previous message in the list (wraps around if at the first of the list)
        /// "IsAlphanumeric" - asks LyricUI if we are able to accept alphanumeric scene names (i.e. "Item #2" instead of "2")
        /// </summary>
        /// <param name="queryName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
		public object SubmitQuery(string queryName, object[] args)
		{
			// Each query indexes args directly, so a missing argument throws
			// IndexOutOfRangeException to the caller.
			switch (queryName)
			{
                case "NextMessage":
					return mLyricInterface.NextMessage(args[0]);
				case "GetTransitions":
                    return mLyricInterface.GetAvailableTransitions((string)args[0], (int)args[1]);
				case "PreviousMessage":
					return mLyricInterface.PreviousMessage(args[0]);
                case "IsAlphanumeric":
                    return mLyricInterface.IsAlphanumeric();
			}
			// Unknown queries return a plain object rather than null.
			return new object();
		}

		/// <summary>
		/// This method is called by the ISQ Main and other ISQ Plug-ins
		/// </summary>
		/// <param name="commandName">Command Names to execute</param>
		/// <param name="args"></param>
		public void SubmitCommand(string commandName, object[] args)
		{
            try
            {
                // Unknown command names are ignored, and any exception from a command is logged
                // and not rethrown.
                switch (commandName)
                {
                    case "EffectLoad":
                        {
                            new Commands.EffectLoadCommand(mLyricTransportQueue, this).Execute(args);
                        }
                        break;
                    case "EffectTake":
                        {
                            new Commands.EffectTakeCommand(mLyricTransportQueue, this).Execute(args);
                        }
                        break;
                    case "ExecuteMacro":
                        {
                            new Commands.ExecuteMacroCommand(mLyricTransportQueue).Execute(args);
                        }
                        break;
                    case "LoadItem":
                        {
                            new Commands.LoadItemCommand(mLyricTransportQueue).Execute(args);
                        }
                        break;
                    case "LoadItemNumber":
                        {
                            new Commands.LoadItemNumberCommand(mLyricTransportQueue).Execute(args);
                        }
                        break;
                    case "SpecificStop":
                        {
                            new Commands.SpecificStopCommand(mLyricTransportQueue).Execute(args);
                        }
                        break;
                    case "Stop":
                        {
                            new Commands.StopCommand(mLyricTransportQueue).Execute(args);
                        }
                        break;
                    case "Take":
                        {
                            new Commands.TakeCommand(mLyricTransportQueue, this).Execute(args);
                        }
                        break;
                    case "UnpauseAll":
                        {
                            new Commands.UnpauseAllCommand(mLyricTransportQueue, this).Execute(args);
                        }
                        break;
                    case "Unpause":
                    {
                        new Commands.UnpauseCommand(mLyricTransportQueue, this).Execute(args);
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogException( e );
            }
		}
        
		/// <summary>
        /// Function to execute a Macro
		/// </summary>
		/// <param name="macro"></param>
		public void ExecuteMacro(Macro macro)
		{
            // With no channel given, the macro is sent with channel index 0.
            mLyricTransportQueue.SetCommand("ExecuteMacro", macro.ID, 0, string.Empty, 0);
		}

        public void ExecuteMacro(Macro macro, int channel)
        {
            mLyricTransportQueue.SetCommand("ExecuteMacro", macro.ID, 0, string.Empty, ChannelIndex(channel));
        }

        public void Take( IPlaylistItem theItem )
        {
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );
            
            mLyricTransportQueue.SetCommand( "Take", theItem.ID, 0, null, channelIndex );
        }

        public void Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration)
        {
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );

            // Parameter 0 - The item being taken
            // Parameter 1 - The In effect
            // Parameter 2 - The Out effect
            // Parameter 3 - The In duration
            // Parameter 4 - The Out duration
            mLyricTransportQueue.SetCommand( "EffectTake", theItem.ID, 0, null, channelIndex, theInEffect, theOutEffect, inDuration, outDuration );
        }

        public void SpecificStop( IPlaylistItem theItem )
        {
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );
        	
            mLyricTransportQueue.SetCommand( "SpecificStop", theItem.ID, 0, null, channelIndex );
        }

        public void Stop( IPlaylistItem theItem )
        {
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );
        	
            mLyricTransportQueue.SetCommand( "Stop", theItem.ID, 0, null, channelIndex );
        }

		/// <summary>
		/// Send the "Unpause" command to the specified playlist item.
		/// </summary>
		/// <param name="theItem">The item to be resumed</param>
		/// <param name="count">Uses a generic "count" parameter.  Only used in Lyric LayerStacks mode.  This parameter instructs Lyric whether or not to unpause the item immediately, or to wait until the next pause.  A value of "0" means unpause immediately.  A value of "1" means allow the pause to reoccur, then unpause.  This value only refers to the scene's InPause and Pause animations.</param>
		public void Unpause( IPlaylistItem theItem, int count )
		{
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );
        	
            // Count 0 unpauses at once; count 1 lets the pause run once more before unpausing.
            mLyricTransportQueue.SetCommand( "Unpause", theItem.ID, count, null, channelIndex );
        }

        public void LoadItem(int Channel, string file, string itemId)
        {
            string[] seperator = { "*/'/'/*" };
            string[] splitArray = itemId.Split(seperator, StringSplitOptions.RemoveEmptyEntries);

            ////// workaround - the messagefilename is now pipelined with the item name..in ForceLoadItem clients we need to blop it out..

            if (splitArray.Length > 1)
            {
                splitArray[1] = splitArray[1].Trim();
                mLyricTransportQueue.SetCommand("ForceLoadItem", splitArray[1], 0, file, ChannelIndex(Channel));
            }
            else
            {
                // An id with no separator is sent unchanged as a normal LoadItem.
                mLyricTransportQueue.SetCommand("LoadItem", itemId, 0, file, ChannelIndex(Channel));
            }
        }

        public void LoadItem(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration)
        {
            int channelIndex = ChannelIndex( theItem.PhysicalChannel );

            // Parameter 0 - The item being taken
            // Parameter 1 - The In effect
            // Parameter 2 - The Out effect
            // Parameter 3 - The In duration
            // Parameter 4 - The Out duration
            mLyricTransportQueue.SetCommand( "LoadItemEffect", theItem.ID, 0, ((LyricPlaylistItem)theItem).Message.Filename,
                                             channelIndex, theInEffect, theOutEffect, inDuration, outDuration );
        }

        public void LoadItemNumber( int channel, string msgId, string itemId )
        {
            mLyricTransportQueue.SetCommand( "LoadItemNumber", itemId, 0, msgId, ChannelIndex( channel ) );
        }

        public void ActivateTransition( string itemId, string transitionName, int Channel )
        {
            // -1 is passed as the count for transition activation.
            mLyricTransportQueue.SetCommand( "ActivateTransition", itemId, -1, null, ChannelIndex( Channel ), transitionName );
        }

        /// <summary>
        /// Abstracted Load Method for both Warmspare and NonWarmspare Lyric Commands
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool LoadItem(IPlaylistItem item)
        {
            // Only the two item types below are loadable; any other type returns false and sends
            // nothing.
            if (item is LyricPlaylistItem)
            {
                LyricPlaylistItem lyricItem = item as LyricPlaylistItem;
                
                // The board number is used as the channel and converted to a zero-based index
                // inside LoadItem.
                LoadItem( lyricItem.Channel.BoardNumber, lyricItem.Message.Filename, lyricItem.ID );
                
                return true;
            }
            else if ( item is SimplePlaylistItem )
            {
                SimplePlaylistItem simpleItem = item as SimplePlaylistItem;
                // The message title is set before the load command is queued.
                mLyricInterface.SetMessageTitle( simpleItem.MessageNumber );

                LoadItemNumber( simpleItem.PhysicalChannel, simpleItem.MessageNumber, simpleItem.ID );

                return true;
            }
            return false;
        }

        public List<string> GetSceneTransitions(string itemID, int channel)
        {
            return mLyricInterface.GetAvailableTransitions(itemID, channel);
        }

        public string ActiveTransition(string itemId, int Channel)
        {
            // This always returns an empty string; no active transition is looked up.
            return String.Empty;
        }

        /// <summary>
        /// Get the scene name that is/was loaded at the specified channel.
        /// </summary>
        /// <param name="itemId">The scene in question</param>
        /// <param name="Channel">The channel the item is loaded into</param>
        /// <returns></returns>
        public string GetSceneName(string itemId, int Channel)
        {
            return GetLyricSceneName(itemId, Channel);
		}

        public string GetLyricSceneName(string itemID, int channel)
		{
            return mLyricInterface.GetSceneName( itemID, channel );
        }

        /// <summary>
        /// Get the scene description that is/was loaded at the specified channel.
        /// </summary>
        /// <param name="itemId">The scene in question</param>
        /// <param name="Channel">The channel the item is loaded into</param>
        /// <returns></returns>
        public string GetSceneDesc(string itemId, int Channel)
        {
            return GetLyricSceneDesc(itemId, Channel);
		}

        public string GetLyricSceneDesc(string itemID, int channel)
		{
            return mLyricInterface.GetSceneDescription( itemID, channel );
        }

        /// <summary>
        /// Gets the Lyric TargetDefiner by a given UniqueChannelName string.
        /// </summary>
        /// <param name="UniqueChannelName">The channel to search by</param>
        /// <returns></returns>
        public TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName)
		{
			// This throws while the definers are null after an unavailability teardown. When
			// several definers share a name, the first one wins.
			foreach(LyricTargetDefiner definer in mTargetDefiners)
			{
				if (definer.ChannelDefiner.Name == UniqueChannelName)
				{
					return definer;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the Lyric TargetDefiner list.
		/// </summary>
		/// <returns></returns>
        public TargetDefiner[] GetTargetDefinitions()
		{
            return GetLyricDefiners();
		}

		/// <summary>
		/// Gets the Lyric TargetDefiner list.
		/// </summary>
		/// <returns></returns>
        public LyricTargetDefiner[] GetLyricDefiners()
		{
            return mTargetDefiners;
		}

		/// <summary>
		/// Assign the PlaylistService's playlist to the target agent
		/// </summary>
		/// <param name="UniqueChannelName">The channel name</param>
		/// <param name="ThePlaylist">The current playlist</param>
		/// <returns></returns>
		public bool SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist)
		{	
			// Any failure, including a null hashtable after a teardown, is reported as false.
			try
			{				
				// Look for the Playlist in the target agent's playlist
				if (mAgentPlaylist.ContainsKey(UniqueChannelName))
				{
					// The old entry is removed first because Hashtable.Add throws on a duplicate
					// key.
					mAgentPlaylist.Remove(UniqueChannelName);
				}
				mAgentPlaylist.Add(UniqueChannelName, ThePlaylist);

                // Create a new asset status observer
                CreateAssetStatusObserver(UniqueChannelName);

				return true;
			}
			catch(Exception)
			{	
                // return false
				return false;
			}
		}

        /// <summary>
        /// Create a new Asset Status Observer for the Specified UniqueChannelName.
        /// </summary>
        /// <param name="UniqueChannelName"></param>
        /// <returns></returns>
        public IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName)
        {
            // get the playlist
            IPlaylist playlist = (IPlaylist)mAgentPlaylist[UniqueChannelName];
            
            // create the new LyricAssetStatusObserver
            LyricAssetStatusObserver observer = new LyricAssetStatusObserver( playlist );
            
            // check the status observers to see if we already have one
            if (mStatusObservers.Contains(playlist.ID))
            {
                // Yes, we already have an observer
                // grab the old observer
                LyricAssetStatusObserver oldObserver = (LyricAssetStatusObserver)mStatusObservers[playlist.ID];
                // remove the old observer
                mStatusObservers.Remove(playlist.ID);
                // dispose of the old observer
                oldObserver.Dispose();
            }
            
            // add the new observer
            mStatusObservers.Add(playlist.ID, observer);
            
            return observer;
        }



		/// <summary>
        /// Starts the Plugin and PlugIn Application (Lyric Remote).
		/// </summary>
		/// <returns>The plug in status</returns>
		public bool StartPluginApplication()
		{
            try
            {
                // The configuration decides whether a running instance is killed first.
                mLyricInterface = new LyricInterface(Configuration.PluginConfiguration.Instance.General_KillLyricOnStart);
                mLyricInterface.LyricPolled += new EventHandler(mLyricInterface_LyricPolled);
                ILyricTransportTool transportTool = null;

                // Check to see if we're dealing with StandardLyric or LyricPro via COM
                if ( mLyricInterface.IsLyricPro )
                {
                    transportTool = new LyricProTransportTool( mLyricInterface );
                }
                else
                {
                    transportTool = new LyricStandardTransportTool( mLyricInterface );
                }

                // Create the new LyricTransportQueue object with the approriate transport tool
                mLyricTransportQueue = new LyricTransportQueue( transportTool );
                
                // Each frame buffer gets one channel definer and one target definer at the same
                // index.
                mLyricChannels = new LyricChannelDefiner[mLyricInterface.FrameBufferCount];
                mTargetDefiners = new LyricTargetDefiner[mLyricInterface.FrameBufferCount];
                mAgentPlaylist = new Hashtable();
                mStatusObservers = new Hashtable();

                // Create the required number of VideoMap Server Channels 
                for (int i = 0; i < mLyricChannels.Length; i++)
                {
                    mLyricChannels[i] = new LyricChannelDefiner( mLyricInterface.FrameBufferNumber( i ), mLyricInterface.FrameBufferNumber( i ).ToString(), mLyricInterface.HighDefinitionChannel( i ), mLyricInterface.FrameBufferName( i ) );
                    
                    mTargetDefiners[i] = new LyricTargetDefiner(mLyricChannels[i]);
                }

                // This is null only during the first call, from the constructor.
                if (mRecoveryManager != null)
                {
                    mRecoveryManager.LyricWasAlive = true;
                }
                
                return true;
            }
            catch (Exception)
            {
                // Any failure returns false and may leave the fields partly rebuilt.
                return false;
            }
		}

		/// <summary>
		/// Closes the plugin and plugin Application
		/// </summary>
		public void ClosePlugin()
		{
            if (mLyricTransportQueue != null)
                mLyricTransportQueue.Shutdown();
            mLyricInterface.Disconnect();
        }

		/// <summary>
		/// Gets the play status for all the items loaded in the target agent.
		/// </summary>
        /// <returns>Play status for all the items loaded in the target agent.</returns>
		public Dictionary<string, string> GetItemStatuses(int channel, int yourUpdateCounter)
		{
            // This lock blocks against teardown, but the lookup can still throw if it runs after
            // teardown has set fields to null.
            lock (mLyricCrashRecoveryLock)
            {
                int channelIndex = ChannelIndex(channel);

                Dictionary<string, string> itemStatuses = new Dictionary<string, string>();

                // Iterate through all of the items in the frame buffers
                foreach (ScenePlayoutSnapshot snapshot in mLyricInterface.GetFrameBufferStatus(channelIndex))
                {
                    // Add the scene along with the the appropriate take stage to the dictionary

                    // But first, double check that Lyric hasn't returned a snapshot
                    // with a duplicate name.

                    // Should this happen, we skip the duplicate entry(ies)
                    if ( !itemStatuses.ContainsKey(snapshot.Name) ) 
                    {
                        itemStatuses.Add(snapshot.Name, snapshot.TakeStage);
                    }
                    else
                    {
                        MasterLogger.Instance.LogError("Error, Lyric has reported duplicate statuses. If you're seeing this, please inform the ISQ development team and under what circumstances you're seeing it.");
                    }
                }
                
                // return the dictionary
                return itemStatuses;
            }
		}

		/// <summary>
		/// Get the channel indexe
		/// </summary>
		/// <param name="channel"></param>
		/// <returns>The channel, which is channel - 1</returns>
		public int ChannelIndex(int Channel)
        {
            // One-based to zero-based: channel 3 gives 2, and channel 0 gives -1 without any
            // check.
            return Channel - 1;
		}

		/// <summary>
		/// Gets the Update counter for the ISQLyrics clients.
		/// </summary>
		/// <param name="channel">Channel to get the information</param>
		/// <returns>The Data update couniter.</returns>
		public int GetUpdateCounter(int channel)
		{
            // This always returns 0.
            return 0;
		}
		
		/// <summary>
		/// Gets a list of the channels
		/// </summary>
		/// <returns>A list of the channels used in ISQLyricsClient or NULL if failed.</returns>
		public System.Collections.ArrayList GetChannels()
		{
			try
			{
				System.Collections.ArrayList channelsArray = new System.Collections.ArrayList();
                
                foreach ( LyricChannelDefiner lyricChanDef in mLyricChannels )
                {
                    channelsArray.Add( lyricChanDef.Name );
                }
				return channelsArray;
			}
			catch(Exception)
			{
                // these are non-critical errors; for instance, the Playlist Importer asks for this
                // information regardless of whether or not the plugin is configured to have media channels
				return null;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the target agent type name.
		/// </summary>
		/// <value>The TargetAgentName of the agent</value>
		public Guid TargetAgentName
		{
            get { return mTargetAgentName; }
		}
		
		/// <summary>
		/// Gets the output type icon MemoryStream for the agent.
		/// </summary>
		/// <returns></returns>
		public MemoryStream GetOutputTypeBitmap()
		{
			// The caller owns the returned stream. Its position is left at the end after Save, so
			// a reader must rewind it first.
			Bitmap outputIconbitmap = Properties.Resources.swatch.ToBitmap();
			MemoryStream imageStream = new MemoryStream();

			outputIconbitmap.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
			return imageStream;
		}

		/// <summary>
		/// Gets the string to key off the TargetAgentName.
		/// </summary>
		/// <returns>The key off TargetAgentName.</returns>
		public string GetTargetAgentNameAsString()
		{
			return TargetAgentName.ToString();
		}

		/// <summary>
		/// Gets the display name for the target agent as a row for the header sidebar.
		/// </summary>
		/// <returns>The displayed name of the target agent.</returns>
		public string GetDisplayName()
		{
			return "Lyric 6+";
		}
		#endregion

        /// <summary>
        /// Returns the unavailable items depending on the PlaylistID;
        /// </summary>
        /// <param name="PlaylistID"></param>
        /// <returns></returns>
        public Dictionary<string, IStatus> GetUnavailableItems( string PlaylistID )
        {
            // The null check covers the time between an unavailability teardown and a restart.
            if ( mStatusObservers != null && mStatusObservers.ContainsKey( PlaylistID ) )
            {
                LyricAssetStatusObserver observer = (LyricAssetStatusObserver) mStatusObservers[PlaylistID];
                return observer.GetAssetStatuses();
            }

            return new Dictionary<string, IStatus>();
        }

        public void EnableModalSuppressor( bool enabled )
        {
            mLyricInterface.EnableModalSuppressor( enabled );
        }

        public bool AdvancedMode
        {
            set
            {
                mLyricInterface.AdvancedMode = value;
            }
        }

        public override string ToString()
        {
            return "LyricTargetAgent";
        }

        #region Event Handlers

        /// <summary>
        /// This method is a callback for whenever a polled event happens.
        /// </summary>
        private void mLyricInterface_LyricPolled( object sender, EventArgs e )
        {
            // raise the DataUpdated event
            EventHandler handler = DataUpdated;
            if ( handler != null )
            {
                handler( this, EventArgs.Empty );
            }
        }

        #endregion
    }
}
