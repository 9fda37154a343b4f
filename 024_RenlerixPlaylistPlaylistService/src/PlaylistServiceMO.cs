/*
 * Acts as the shared playlist service object kept in the managed object repository and reached
 * through GetInstanceFromMORepo. Construction starts a command queue whose direction, loop, pause,
 * stop and take requests are routed to cursors and playout channels. Each of those handlers locks
 * an object borrowed per playout channel. One LoadedPlaylists instance serves as all four
 * repositories, and most queries lock on the instance itself and look up playlist state by ID.
 * Beside that it keeps a registry of target agents keyed by target definer ID. It also keeps a
 * lazily created cache of rundown versions and raw markup that must exist before its accessors are
 * used. Its events hand ingest, reload and macro work to subscribers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using Renlerix.Isq.Utilities.Macros;
using System.Collections.Generic;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Playlist.PlaylistService.Application;
using Renlerix.Playlist.PlaylistService.Domain;
using Renlerix.Target;
using Renlerix.Command;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist.PlaylistService
{
    public class PlaylistServiceMO : IManagedObject
    {
        #region data
        public delegate void IngestPluginEnabledRequest(bool enabled, int numRundowns);
        public delegate void ReloadPlaylistRequestedDelegate(string id);
        /// <summary>
        /// Signature of SendIngestDataEvent; the sender argument is always this service object when
        /// raised from SendDataForIngest.
        /// </summary>
        public delegate void SendDataForIngestRequest(Object sender, IPlaylist playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData);
        public delegate List<Macro> GetAvailableMacrosDelegate();
        
        /// <summary>
        /// Maps each TargetDefiner ID to the ITargetAgent that registered it, so one agent can
        /// appear under several keys; GetAllChannelsAvailable therefore deduplicates agents.
        /// </summary>
        readonly Hashtable targets;
        /// <summary>
        /// Set to true when an ID is registered and removed with it on unregistration.
        /// </summary>
        readonly Dictionary<string, bool> targetAvailability;
        readonly IServiceDefiner serviceDefiner;

        /// <summary>
        /// These four fields all hold the same loadedPlaylists instance, assigned in the
        /// constructor.
        /// </summary>
        private readonly IPlaylistCursorRepository playlistCursorRepository;
		private readonly IPlayoutChannelRepository playoutChannelRepository;
		private readonly IPlayoutServiceRepository playoutServiceRepository;
		private readonly IPlaylistStateRepository playlistStateRepository;
        private readonly LoadedPlaylists loadedPlaylists;

        /// <summary>
        /// Raises the requests served by the On...Requested handlers and supplies the
        /// CommandServiceFactory handed out by this class.
        /// </summary>
        private readonly ParteCommandQueue commandQueue;
        
        /// <summary>
        /// Null until StartHealthMonitoringSystem runs; the GetHMS methods dereference it without a
        /// check.
        /// </summary>
        HealthMonitoringSystem healthMonitoringSystem;

        // create structure for use between soap service and iSQ
        private struct RundownVersionBmml
        {
            /// <summary>
            /// RundownVersionBmml is a struct, so a copy read from the dictionary is independent of
            /// the stored entry; ReplaceRundownVersion writes its modified copy back for that
            /// reason.
            /// </summary>
            public int StoredVersionProp
            {
                get;
                set;
            }

            public string StoredRawBmmlProp
            {
                get;
                set;
            }
        }
        // Dictionary containing 
        // 1) Playlist Names and associated Versions
        // 2) Playlist Bmml and associated Versions
        // used to store version information for use outside of playlist itself
        Dictionary<string, RundownVersionBmml> playlistBmml;

        #endregion
        
        #region events

        public event IngestPluginEnabledRequest IngestStateChanged;
        public event ReloadPlaylistRequestedDelegate ReloadPlaylistRequested;
        public event SendDataForIngestRequest SendIngestDataEvent;
		public event GetAvailableMacrosDelegate GetAvailableMacrosEvent;

        /// <summary>
        /// Event that indicates a macro has been executed in the playlist service.
        /// </summary>
        public event Action<Macro, int> ExecuteMacroEvent;
        #endregion

        #region Constructors


        /// <summary>
        /// Static function that gets the IPlaylistServiceMO
        /// instance from the managed object repository--which is
        /// the iSQ's repository of MOs.
        /// </summary>
        /// <returns></returns>
        public static PlaylistServiceMO GetInstanceFromMORepo()
        {
            // Looks the object up by category and MOID, and only creates and registers a new one
            // when none is found, so repeated calls return the registered instance.
            var playlistServiceMO =
                ManagedObjectRepository.Instance.GetManagedObjectByID("PlaylistServices", PlaylistUtility.PlaylistMOID) as PlaylistServiceMO;
            if (playlistServiceMO == null)
            {
                playlistServiceMO = new PlaylistServiceMO();
                ManagedObjectRepository.Instance.AddManagedObject("PlaylistServices", playlistServiceMO);
            }
            return playlistServiceMO;
        }


        /// <summary>
        /// Default Constructor
        /// </summary> 
        private PlaylistServiceMO()
        {
            // All request handlers are attached before Start is called on the queue.
            commandQueue = new ParteCommandQueue(
                "iSQ Service Command Queue", "iSQ Service Command Queue");
            commandQueue.DirectionChangeRequested += OnDirectionChangeRequested;
            commandQueue.LoopToggleRequested += OnLoopToggleRequested;
            commandQueue.ReleasePauseRequested += OnReleasePauseRequested;
            commandQueue.StopRequested += OnStopRequested;
            commandQueue.TakeRequested += OnTakeRequested;
            commandQueue.Start();

            loadedPlaylists = new LoadedPlaylists(
                new ParteFactory());
            // A PlaylistUpdater over the same collection handles every PlaylistLoaded event it
            // raises.
            loadedPlaylists.PlaylistLoaded += new PlaylistUpdater(
                        loadedPlaylists).Handle;

			playlistCursorRepository = loadedPlaylists;
			playlistStateRepository = loadedPlaylists;
			playoutChannelRepository = loadedPlaylists;
			playoutServiceRepository = loadedPlaylists;

            // RegisterTarget, UnregisterTarget and GetAllChannelsAvailable touch targets without
            // lock(this); the synchronized wrapper serializes the individual Hashtable operations.
            targets = Hashtable.Synchronized(new Hashtable());
            targetAvailability = new Dictionary<string, bool>();

            serviceDefiner = PlaylistUtility.PlaylistServiceDefiner;
            // Stays null until CreateRundownDictionary runs, which EnableIngestPlugins does; the
            // other rundown methods assume it exists.
            playlistBmml = null;
            OfflineModeEnabled = false; 
        }

        #endregion

        #region Reference implementations of IManagedObject
        public object ManagedObject
		{
			get { return this; }
		}
		
		
		public string MOName
		{
			get { return "PlaylistServiceMO"; }
		}

        public bool HasPlaylist(string playlistId)
        {
            return playlistStateRepository.Find(playlistId) != null;
        }
	
		public bool Create()
		{
			return false;
		}
		
		public string MOID
		{
			get { return PlaylistUtility.PlaylistMOID; }
		}
		
		public bool Local
		{
			get { return true; }
		}
        #endregion

        #region public PlaylistService.Interface methods
        public IOperationState GetPlaylistOperationState(
			string theID)
		{
            // GetLoadedPlaylistState takes the same lock again, which is allowed because Monitor
            // locks are re-entrant for the owning thread; an unknown ID yields null.
            lock (this)
            {
                ILoadedPlaylistState playlistState =
                    GetLoadedPlaylistState(theID);

                if (playlistState == null)
                {
                    return null;
                }
                else
                {
                    return playlistState.CurrentOperationState;
                }
            }
		}

		/// <summary>
		/// Function to help resurrect old playlists that may have been updated
        /// by the Incremental Update Feature.
		/// </summary>
		/// <param name="pi"> Playlist List all the item to look for option collection </param>
		/// <param name="thePlaylist"> The playlist </param>
        /// <param name="playlistItem">Item that is being tested... if it is the same as the item in the "pi"
        /// then add that option collection from the playlistItem argument</param>
		/// <param name="optionData">Any option collection stored in the playlist item </param>
        public void AddOldOptionInformation(IPlaylistItem pi, IPlaylist thePlaylist, 
                                            IPlaylistItem playlistItem,
                                            Dictionary<string, OptionCollection> optionData)
		{
            lock (this)
			{
				// Nothing is copied when the playlist has no loaded state.
				IPlaylistState pState = playlistStateRepository.Find(thePlaylist.ID);
				if (pState != null)
				{
					IPlaylistItem playlistStateItem = pState.FindItemById(pi.ID);
					//if the ids are the same and optiondata != null then add option to the item from the 
					//option data dictionary
					if(playlistItem != null && playlistItem.ID.Equals(pi.ID) && optionData != null)
					{
						// First case: when playlistItem is pi itself by ID, only the options
						// stored for that ID in optionData are applied, and the state copy is
						// ignored.
						if(!optionData.ContainsKey(playlistItem.ID)) return;
						
						foreach(IOption io in optionData[playlistItem.ID])
						{
							pi.UpdateOption(io);
						}						
						return;
					}
					
					//if the id is not in the state item and optionData != null add the option to the item
					if(playlistStateItem == null && optionData != null)
					{
						// Second case: when the loaded state has no item with pi's ID, options
						// stored under playlistItem's ID are applied to pi, even if that ID
						// differs from pi's.
						if(playlistItem == null || !optionData.ContainsKey(playlistItem.ID)) return;
						
						foreach(IOption io1 in optionData[playlistItem.ID])
						{
							pi.UpdateOption(io1);
						}						
						return;
					}
					
					//lastly add all the options for the state playlist item
					if (playlistStateItem == null) return;
					// Last case: pi takes every option of the state item with the same ID,
					// carrying over settings from the already loaded copy.
					foreach(IOption io2 in playlistStateItem.OptionCollection)
					{
						pi.UpdateOption(io2);
					}
				}
			}			
		}           

		private void OnDirectionChangeRequested(
            string playlistId, OperationDirection direction)
		{
			// An unknown playlist ID is ignored.
			ILoadedPlaylist loadedPlaylist =
				loadedPlaylists.Find(playlistId);
			if (loadedPlaylist != null)
			{
				// Locks the object the pool returns for this playlist's channel before touching
				// its cursor; the other playout handlers lock the same way.
				lock (PlayoutChannelLockPool.Instance.Borrow(loadedPlaylist.Channel))
				{
					IPlaylistCursor playlistCursor = playlistCursorRepository.Find(loadedPlaylist.Id);
					if (playlistCursor != null)
					{
						playlistCursor.ChangeDirection(direction);
					}
				}
			}
		}

        private void OnLoopToggleRequested(
            string playlistId, bool loop)
        {
            ILoadedPlaylist loadedPlaylist =
                loadedPlaylists.Find(playlistId);
            if (loadedPlaylist != null)
            {
                lock (PlayoutChannelLockPool.Instance.Borrow(loadedPlaylist.Channel))
                {
                    IPlaylistCursor playlistCursor = playlistCursorRepository.Find(loadedPlaylist.Id);
                    if (playlistCursor != null)
                    {
                        playlistCursor.ToggleLoop(loop);
                    }
                }
            }
        }

        private void OnReleasePauseRequested(
            string playlistId, IPlaylistItem playlistItem)
        {
            ILoadedPlaylist loadedPlaylist = loadedPlaylists.Find(playlistId);
            if (loadedPlaylist != null)
            {
                int channel = loadedPlaylist.Channel;
                lock (PlayoutChannelLockPool.Instance.Borrow(channel))
                {
                    PlayoutChannel playoutChannel = playoutChannelRepository.Find(channel);
                    IPlayoutService playoutService = playoutServiceRepository.Find(loadedPlaylist.Id);
                    // A missing channel or playout service makes the request do nothing.
                    if (playoutChannel != null && playoutService != null)
                    {
                        playoutChannel.ReleasePause(playoutService, playlistItem);
                    }
                }
            }
        }
        
        private void OnStopRequested(
            string playlistId, string playlistItemId)
        {
            ILoadedPlaylist loadedPlaylist = loadedPlaylists.Find(playlistId);
            if (loadedPlaylist != null)
            {
                int channel = loadedPlaylist.Channel;
                lock (PlayoutChannelLockPool.Instance.Borrow(channel))
                {
                    PlayoutChannel playoutChannel = playoutChannelRepository.Find(channel);
                    IPlayoutService playoutService = playoutServiceRepository.Find(loadedPlaylist.Id);
                    if (playoutChannel != null && playoutService != null)
                    {
                        playoutChannel.Stop(playoutService, playlistItemId);
                    }
                }
            }
        }

        private void OnTakeRequested(
            string playlistId, string playlistItemId)
        {
            ILoadedPlaylist loadedPlaylist = loadedPlaylists.Find(playlistId);
            if (loadedPlaylist != null)
            {
                int channel = loadedPlaylist.Channel;
                lock (PlayoutChannelLockPool.Instance.Borrow(channel))
                {
                    PlayoutChannel playoutChannel = playoutChannelRepository.Find(channel);
                    // Unlike the Stop and ReleasePause handlers, the playout service is looked up
                    // by the requested playlistId rather than loadedPlaylist.Id.
                    IPlayoutService playoutService = playoutServiceRepository.Find(playlistId);
                    if (playoutChannel != null && playoutService != null)
                    {
                        playoutChannel.Take(playoutService, playlistId, playlistItemId);
                    }
                }
            }
        }
   
        /// <summary>
        /// This function notifies the checker plugins that plylist data is
        /// ready to be checked
        /// </summary>
        /// <param name="enabled"></param>
        public void EnableIngestPlugins(Boolean enabled)
        {
            // Does nothing without subscribers. The count is read before the cache is cleared, so
            // subscribers get the number of rundowns cached before enabling. A first call gets 0
            // because the dictionary was just created.
            if (IngestStateChanged != null)
            {
                CreateRundownDictionary();
                int rundownCount = playlistBmml.Count;
                
                if (enabled == true)
                { 
                    playlistBmml.Clear(); // clear bmml cache so only "new data" is present 
                }
               
                IngestStateChanged(enabled, rundownCount);   
            }
        }
        /// <summary>
        /// Dispatches the playlist item data for use by plugins
        /// </summary>
        /// <param name="playlistItem"></param>
        /// <param name="optionData"></param>
        public void SendDataForIngest(IPlaylist playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
        {
            if (SendIngestDataEvent != null)
            {
                // Raised synchronously on the caller's thread; without subscribers the data is
                // dropped.
                SendIngestDataEvent(this, playlist, playlistItem, optionData);
            }
        }


		public IList GetPlaylistStatuses(string playlistId)
		{
            lock (this)
            {
                IPlaylistState playlistState = playlistStateRepository.Find(playlistId);
                if (playlistState != null)
                {
                    // Returns null for an unknown playlist ID.
                    return playlistState.ItemStatuses;
                }

                return null;
            }
		}
		
		public IPlaylist CreatePlaylist(string id)
		{
			// Each call builds a new playlist bound to this service's definer; it is not loaded
			// until passed to LoadPlaylist.
			return new Playlist(id, serviceDefiner);
		}
		
		
		public void StartHealthMonitoringSystem(List<IISQPlugin> plugins)
		{
			// Must run before any GetHMS call; calling it again replaces the previous monitoring
			// system.
			healthMonitoringSystem = new HealthMonitoringSystem(plugins);
		}

		
		public int GetHMSStatusVersion()
		{
			return healthMonitoringSystem.StatusVersion;
		}
		
		
		public HealthStatus[] GetHMSStatuses()
		{
			return healthMonitoringSystem.GetAllHealthStatus();
		}


		public bool GetHMSEnabled()
		{
			return healthMonitoringSystem.Enabled;
		}


        public ICommandServiceFactory GetCommandServiceFactoryForPlaylist(
            string playlistId)
        {
            lock (this)
            {
                // The playlistId argument is not used; every playlist gets the queue's single
                // factory.
                return commandQueue.CommandServiceFactory;
            }
        }

        public Dictionary<string, OptionCollection> GetOptionsForPlaylist(
            string playlistId)
		{
            lock (this)
			{
                IPlaylistState playlistState = playlistStateRepository.Find(playlistId);
				if (playlistState != null)
				{
                    return playlistState.GetItemsOptions();
				}
				// An unknown playlist yields a new empty dictionary rather than null.
				return new Dictionary<string, OptionCollection>();
			}
		}


        public IServiceDefiner ServiceDefiner
		{
			get{return serviceDefiner;}
		}


		/// <summary>
		/// Updates the target information for all playlist items in the
		/// playlist that has previously registered target in the TargetMO.
		/// </summary>
		/// <param name="thePlaylist"></param>
		void UpdateTargets(IPlaylist thePlaylist)
		{
			// Called from LoadPlaylist under lock(this); GetTarget locks again, which re-enters
			// the same Monitor.
			if (thePlaylist == null)
			{
				return;
			}
			
			foreach (IPlaylistItem playlistItem in thePlaylist.PlaylistItems)
			{
				if (playlistItem.Target != null)
				{
					// We don't trust MRUList to have the up to date
					// target information, so get it directly from the TargetMO.
					TargetDefiner definer =
						GetTarget(playlistItem.Target.TargetDefiner.ID);
					if (definer != null)
					{
						playlistItem.ChangeTarget(definer);
					}

                    // The item is written back even when no registered definer was found, leaving
                    // its target as it was.
                    thePlaylist.UpdateItem(playlistItem);
				}
			}
		}


		public void ReLoadPlaylist(string playlistId)
		{
			if (ReloadPlaylistRequested != null)
			{
				// Only raises ReloadPlaylistRequested; reloading is left to subscribers, and
				// without any the request is lost.
				ReloadPlaylistRequested(playlistId);
			}
		}

        public void LoadPlaylist(IPlaylist thePlaylist)
		{
			if (thePlaylist == null)
			{
				return;
			}

            lock (this)
			{
				// Translate IPlaylistItem.Target, a CopyOf TargetDefiner, to the 
				// actual TargetDefiner in the TargetMO.
				UpdateTargets(thePlaylist);

                // Targets are rebound before the playlist is handed to Load.
                loadedPlaylists.Load(thePlaylist);
			}
		}

		public ILoadedPlaylistState GetLoadedPlaylistState(string theID)
		{
			lock (this)
			{
                IPlaylistState playlistState =
                    playlistStateRepository.Find(theID);
                if (playlistState != null)
				{
                    LoadedPlaylist loadedPlaylist = playlistState.PlaylistState;
                    // The command factory is set on the loaded playlist on every lookup, so each
                    // returned state carries the queue's factory.
                    loadedPlaylist.CommandFactory = commandQueue.CommandServiceFactory;
                    return loadedPlaylist;
				}
				
				return null;
			}
		}

		public IList PlaylistsWithoutItems
		{
			get
			{
                // Builds a snapshot under the lock and returns it as an array; playlists whose
                // item-less copy is null are left out.
                lock (this)
				{
                    List<IPlaylist> result = new List<IPlaylist>();
                    foreach (IPlaylistState playlistState
                        in playlistStateRepository.FindAll())
                    {
                        IPlaylist playlistWithoutItems =
                            playlistState.CreateCopyNoItems();
                        if (playlistWithoutItems != null)
                        {
                            result.Add(playlistWithoutItems);
                        }
                    }

                    return result.ToArray();
				}
			}
		}


		public TargetDefiner GetTarget(string strTargetID)
		{
			lock (this)
			{
				ITargetAgent theTarget = ResolveTarget(strTargetID);

                if (theTarget == null)
                {
                    return null;
                }

				foreach(TargetDefiner definer
					in theTarget.GetTargetDefinitions())
				{
					// An agent may expose several definitions, so the matching ID is picked out of
					// its list.
					if (definer.ID.Equals(strTargetID))
					{
						return definer;
					}
				}

				return null;
			}
		}

		public void RegisterTarget(ITargetAgent theTarget)
		{
			// Only the first definition's system ID is compared with the local service's; a
			// mismatch throws and registers nothing.
			if (theTarget.GetTargetDefinitions()[0].ServiceDefiner.SystemDefiner.ID ==
				serviceDefiner.SystemDefiner.ID)
			{
				foreach (TargetDefiner definer in
					theTarget.GetTargetDefinitions())
				{
					// The first agent to register an ID keeps it; later registrations of the same
					// ID are ignored.
					if (!targets.ContainsKey(definer.ID)) 
					{
						targets[definer.ID] = theTarget;
						targetAvailability[definer.ID] = true;
					}
				}
			}
			else
			{
				throw new Exception("Target must exist on local machine");
			}
		}


		public ITargetAgent GetTargetByPlaylistId(string playlistId)
		{
			lock (this)
			{
                IPlaylistState playlistState = playlistStateRepository.Find(playlistId);
                if (playlistState != null)
                {
                    TargetDefiner targetDefiner = playlistState.Target;

                    if (targetDefiner != null)
                    {
                        // Yields null for an unknown playlist, a playlist without a target, or a
                        // target ID no longer registered.
                        ITargetAgent result = targets[targetDefiner.ID] as ITargetAgent;
                        return result;
                    }
                }
				
				return null;
			}
		}

		public int GetChannelByPlaylistId(string playlistId)
		{
			lock (this)
			{
                IPlaylistState playlistState = playlistStateRepository.Find(playlistId);
                if (playlistState != null)
				{
                    return playlistState.Channel;
				}

				// -1 marks an unknown playlist ID.
				return -1;
			}
		}

		public void UnregisterTarget(ITargetAgent theTarget)
		{
			foreach (TargetDefiner definer in theTarget.GetTargetDefinitions())
			{
				targets.Remove(definer.ID);
				targetAvailability.Remove(definer.ID);
			}
		}


		public ITargetAgent ResolveTarget(TargetDefiner target)
		{
			return ResolveTarget(target.ID);
		}


		private ITargetAgent ResolveTarget(string id)
		{
			object result = targets[id];

			// The Hashtable indexer returns null for a missing key, so an unregistered ID gives
			// null here.
			return result as ITargetAgent;
		}

		#endregion

		#region Pass through of commands to jRundown

		/// <summary>
		/// Create a loggin dictonary for use by this service object
		/// </summary>
		public bool CreateRundownDictionary()
		{
			try
			{
				// Creates the dictionary only when it is missing, leaving existing entries
				// untouched, and returns true whether it created one or found one.
				if (playlistBmml == null)
				{
					playlistBmml = new Dictionary<string, RundownVersionBmml>();
					return true;
				}
				else
				{
					if (playlistBmml != null)
						return true;
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

        /// <summary>
        /// Add RundonwName, Version and RawBmml to logging dictionary, RundownVersionBmml
        /// </summary>
        /// <param name="playlistName"></param>
        /// <param name="Version"></param>
        /// <param name="Bmml"></param>
		public void AddRundownVersionBmml(string playlistName, int Version, string Bmml)
		{
			//create structure and assign values
			RundownVersionBmml rb;
			rb = new RundownVersionBmml();
			rb.StoredVersionProp = Version;
			rb.StoredRawBmmlProp = Bmml;

			// Dictionary.Add throws when the name is already present, so callers check with
			// DictionaryHasRundown first; the dictionary must already exist.
			playlistBmml.Add(playlistName, rb);
		}
        /// <summary>
        /// check whether the logging dictionary, RundownVersionBmml, holds the RundownName
        /// </summary>
        /// <param name="RundownName"></param>
        /// <returns></returns>
		public bool DictionaryHasRundown(string RundownName)
		{
            if (playlistBmml.ContainsKey(RundownName))
            {
                return true;
            }
			return false;
		}
        /// <summary>
        /// get bmml for the passed in playlist name, used for comparison with latest bmml
        /// </summary>
        /// <param name="PlaylistName"></param>
        /// <returns></returns>
        public string GetStoredBmml(string PlaylistName)
		{
			String retValue = String.Empty;
			
			// An empty cache returns String.Empty, but a non-empty cache without this name makes
			// the indexer throw KeyNotFoundException.
			if(playlistBmml.Count > 0)
			{
				retValue = playlistBmml[PlaylistName].StoredRawBmmlProp;
			}
			
			return retValue;
		}

        /// <summary>
        /// get version number for a particular playlistname, used for comparison with latest version number
        /// </summary>
        /// <param name="playlistName"></param>
        /// <returns></returns>
        public int GetStoredVerNumber(string playlistName)
        {
            int retValue = -1;

            // Same pattern as GetStoredBmml: -1 for an empty cache, an exception for a missing
            // name in a non-empty one.
            if (playlistBmml.Count > 0)
            {
                retValue = playlistBmml[playlistName].StoredVersionProp;
            }

            return retValue;
        }

        /// <summary>
        /// replace told version information from the stored dictionary
        /// </summary>
        /// <param name="playlistName"></param>
        /// <param name="playlistUpdateVersion"></param>
        /// <param name="RawBmml"></param>
        public void ReplaceRundownVersion(string playlistName, int playlistUpdateVersion, string RawBmml)
        {
            RundownVersionBmml tempRundownBmmlData;

            // Unknown names are ignored; new names are added only through AddRundownVersionBmml.
            if (!playlistBmml.TryGetValue(playlistName, out tempRundownBmmlData))
            {
                return;
            }
			
            //change values
            tempRundownBmmlData.StoredVersionProp = playlistUpdateVersion;
            tempRundownBmmlData.StoredRawBmmlProp = RawBmml;
			
            //replace value
            playlistBmml[playlistName] = tempRundownBmmlData;

            return;
        }

        /// <summary>
        /// check if the dictionary already exists
        /// </summary>
        /// <returns></returns>
        public bool RundownDictionaryExists()
        {
            if (playlistBmml != null)
                return true;
            return false;
        }

        #endregion

        public IOperationState GetNewPlaylistOperationState(string theID)
        {
            // Takes no lock of its own and relies on the lock inside GetLoadedPlaylistState;
            // otherwise it matches GetPlaylistOperationState.
            ILoadedPlaylistState playlistState =
                GetLoadedPlaylistState(theID);
            
            if (playlistState != null)
            {
                return playlistState.CurrentOperationState;
            }
            
            return null;
        }

        public IList GetAllChannelsAvailable()
        {
            List<ITargetAgent> agents = new List<ITargetAgent>();
            // One agent registered under several IDs appears several times in targets.Values, so
            // it is collected once.
            foreach (ITargetAgent targetAgent in targets.Values)
            {
                if (!agents.Contains(targetAgent))
                {
                    agents.Add(targetAgent);
                }
            }

            IList returnList = agents;

            System.Collections.ArrayList channelArray = new ArrayList();
            Hashtable typesOnly = new Hashtable();
            foreach (ITargetAgent agent in returnList)
            {
                // Do not show this agent twice; once per type is enough
                if (typesOnly.ContainsKey(agent.TargetAgentName) == false)
                {
                    typesOnly.Add(agent.TargetAgentName, agent);

                    channelArray.AddRange(agent.GetChannels());
                }
            }
            return channelArray;
        }
        /// <summary>
        /// Update the available state of a running order
        /// </summary>
        /// <param name="runningOrderId">Id of the playlist</param>
        /// <param name="available">Available state</param>
        public void UpdatePlaylistAvailability(string runningOrderId, bool available)
        {
            // A fresh RunningOrderMonitor over the loaded playlists handles each call; it keeps no
            // state between calls here.
            RunningOrderMonitor runningOrderMonitor =
                new RunningOrderMonitor(loadedPlaylists);
            runningOrderMonitor.Handle(runningOrderId, available);
        }

		#region IManagedObject Members

		public void ShuttingDown()
		{
		}

		#endregion


        public System.Collections.Generic.List<Macro> AvailableMacros
        {
			get 
			{
				// With several subscribers, invoking the multicast delegate returns only the last
				// one's list; with none, an empty list is returned.
				if (GetAvailableMacrosEvent != null)
				{
					return GetAvailableMacrosEvent();				
				}
				else 
				{
					return new System.Collections.Generic.List<Macro>();
				}
			}
		}

		public void ExecuteMacro(Macro macro, int channel)
		{
			// Raised only when subscribed; otherwise the macro is not run.
			if(ExecuteMacroEvent != null)
			{
				ExecuteMacroEvent(macro, channel);
			}
		}

        public bool OfflineModeEnabled { get; set; }
	}
}
