using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Renlerix.Communications.Remoting;
using Renlerix.Communications.Services;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Shared;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Command;
using Renlerix.Target;
using Renlerix.Utility.Options; 
using Renlerix.Isq.Shared.PlaylistTypes;

namespace Renlerix.Playlist.PlaylistServer
{
    /// <summary>
    /// PlaylistServerService exposes a subset of the methods of InternalPlaylistServer. Only methods requiring access across processes are included. 
    /// This class extends RenlerixMarshalByRefObject, so can be marshaled across process boundaries.
    /// 
    /// To utilize the exposed methods of this class:
    /// - a communications channel must be registered in via PlaylistUtility.RegisterChannelWithServices
    /// - a service must be registered via the channel registered in PlaylistUtility.RegisterChannelWithServices
    /// - the service must be exposed via PlaylistService.RegisterRemotingServices
    /// - the Server initialization must call ExposeToRemoting() on the PlaylistRemoteService
    /// </summary>
    public class PlaylistRemoteService : RenlerixMarshalByRefObject, IPlaylistService
    {

        private const string sPlaylistViewerConfigFilename = "ViewOptionsConfig.xml";
        private static readonly string sConfigPath  = Environment.CurrentDirectory;
        public static string sGlobalPlaylistViewerConfig;
        public static string sGlobalPlaylistDefaultViewerConfigContents = Resource1.DefaultViewOptions;

        public PlaylistRemoteService() :base()
        {
            // The path is taken from the current directory at construction, not from the static
            // sConfigPath captured at type load, and each new instance resets the shared static.
            sGlobalPlaylistViewerConfig = Environment.CurrentDirectory + "\\" + sPlaylistViewerConfigFilename;
        }

        /// <summary>
        /// Each access looks up the shared instance from the repository rather than holding it, so
        /// every call goes to whatever instance is registered at that moment.
        /// </summary>
        private static PlaylistServiceMO PlaylistService { get { return PlaylistServiceMO.GetInstanceFromMORepo(); } }

        public string GlobalPlaylistViewerConfig { 
            get 
            {
                if (File.Exists(sGlobalPlaylistViewerConfig))
                {
                    // The reader is closed only on success; an exception while reading goes to the
                    // caller and leaves closing to the runtime.
                    TextReader tr = new StreamReader(sGlobalPlaylistViewerConfig);
                    string AllTextInFile = tr.ReadToEnd();
                    tr.Close();
                    return AllTextInFile;
                }else {
                    // When no file exists, the built-in defaults are written out through the
                    // setter, so the next read finds a file; the defaults are returned even if
                    // that write fails.
                    GlobalPlaylistViewerConfig = Resource1.DefaultViewOptions;
                    return Resource1.DefaultViewOptions;
                }
            }
            set
            {
                // ok, we need to write this contents to the file.
                //
                try
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(sConfigPath);
                    // Backups are searched in the config directory, but the copy below uses a
                    // relative name, so both agree only while the current directory stays the
                    // same.
                    FileInfo[] backupFiles = dirInfo.GetFiles("pvcbck_*.xml");
                    // The cap is checked before this save adds its own backup, so up to five
                    // backups can exist after a write; only one file is removed per save.
                    if (backupFiles.Length > 4)
                    {
                        // there are more than 4 backup files....get rid of the oldest
                        FileInfo oldestFile = backupFiles[0];
                        // The oldest is chosen by creation time, not by the date in the file name,
                        // because the name text does not sort chronologically.
                        foreach (FileInfo f in backupFiles)
                        {
                            if (oldestFile.CreationTime > f.CreationTime)
                            {
                                oldestFile = f;
                            }
                        }
                        File.Delete(oldestFile.FullName);
                    }
                    // Colons are replaced because they are not allowed in Windows file names; the
                    // long date and time formats follow the current culture, so the name varies by
                    // locale.
                    string backupFilename = "pvcbck_" + DateTime.Now.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString().Replace(':', '_') + ".xml";
                    // The name only changes when the clock moves on, so this loop waits out the
                    // rest of the current second if a backup with that name already exists.
                    while (File.Exists(backupFilename))
                    {
                        // this shouldn't usually happen, but just in case we get trouble....
                        //
                        backupFilename = "pvcbck_" + DateTime.Now.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString().Replace(':', '_') + ".xml";
                    }
                    // On the first save there is no config file yet, so no backup is made;
                    // overwrite is allowed in case a backup with this name appears after the
                    // check.
                    if (File.Exists(sGlobalPlaylistViewerConfig))
                    {
                        File.Copy(sGlobalPlaylistViewerConfig, backupFilename, true);
                    }
                    string AllTextInFile = value;
                    // The file is replaced whole with the given text; the backup is taken first so
                    // the previous contents survive this overwrite.
                    TextWriter tw = new StreamWriter(sGlobalPlaylistViewerConfig);
                    tw.Write(AllTextInFile);
                    tw.Flush();
                    tw.Close();

                }
                catch (Exception)
                {
                    Console.WriteLine("Error writing ViewConfigFile: " + sGlobalPlaylistViewerConfig);

                }

            }
        }

        #region PlaylistRemoteService members

        /// <summary>
        /// returns the version number for HMS statuses, so a client can determine whether 
        /// the status has changed and a new one should be retrieved.
        /// </summary>
        /// <returns></returns>
        public int GetHMSStatusVersion()
        {
            return PlaylistService.GetHMSStatusVersion();
        }

        /// <summary>
        /// Returns the HealthStatuses list for the service executable.
        /// </summary>
        public HealthStatus[] GetHMSStatuses()
        {
            return PlaylistService.GetHMSStatuses();
        }

        /// <summary>
        /// Returns a list of PlaylistStatus objects that are associated with a specific Playlist
        /// </summary>
        /// <param name="thePlaylistID"></param>
        /// <returns></returns>
        public IList GetPlaylistStatuses(string thePlaylistID)
        {
            return PlaylistService.GetPlaylistStatuses(thePlaylistID);
        } 

        /// <summary>
        /// Return the state of a playlist with a particular ID
        /// </summary>
        /// <param name="theID"></param>
        /// <returns></returns>
        public ILoadedPlaylistState GetLoadedPlaylistState(string theID)
        {
            return PlaylistService.GetLoadedPlaylistState(theID);
        }

        /// <summary>
        /// Return the state of a playlist's operation.
        /// </summary>
        /// <param name="theID"></param>
        /// <returns></returns>
        public IOperationState GetPlaylistOperationState(string theID)
        {
            return PlaylistService.GetPlaylistOperationState(theID);

        }

        public void Close(string playlistID)
        {
        }

        public IServiceDefiner ServiceDefiner
        {
            get
            {
                return PlaylistService.ServiceDefiner;
            }
        }

        /// <summary>
        /// Force a reload of a playlist to verify that the playlist execution
        /// state matches the persisted state.
        /// </summary>
        /// <param name="playlistId"></param>
        public void ReLoadPlaylist(string playlistId)
        {
            PlaylistService.ReLoadPlaylist(playlistId);
        }

        /// <summary>
        /// NOT REMOTED
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IPlaylist CreatePlaylist(string id)
        {
            return PlaylistService.CreatePlaylist(id);
        }

        /// <summary>
        /// NOT REMOTED
        /// </summary>
        /// <param name="theTargetID"></param>
        /// <returns></returns>
        public TargetDefiner GetTarget(string theTargetID)
        {
            return PlaylistService.GetTarget(theTargetID);
        }

        public IList PlaylistsWithoutItems
        {
            get
            {
                return PlaylistService.PlaylistsWithoutItems;
            }
        }

        public void Ping()
        {
            // do nothing
        }

        /// <summary>
        /// Registers this type under the playlist service definer so remote clients reach it
        /// through IPlaylistService.
        /// </summary>
        public static void ExposeToRemoting(BaseRemotingServer theServer)
        {
            theServer.ExposeService(typeof(PlaylistRemoteService), PlaylistUtility.PlaylistServiceDefiner, typeof(IPlaylistService));
        }

        
        public ICommandServiceFactory GetCommandServiceFactoryForPlaylist(string playlistId)
        {
            return PlaylistService.GetCommandServiceFactoryForPlaylist(playlistId);
        }

        /// <summary>
        /// This overload ignores both arguments and always returns an empty dictionary.
        /// </summary>
        public Dictionary<string, OptionCollection> GetOptionsForPlaylist(string playlistId, List<string> playlistItemIDs)
        {
            return new Dictionary<string, OptionCollection>();
        }

        public Dictionary<string, OptionCollection> GetOptionsForPlaylist(string playlistId)
        {
            return PlaylistService.GetOptionsForPlaylist(playlistId);
        }

        public bool HasPlaylist(string playlistId)
        {
            return PlaylistService.HasPlaylist(playlistId);
        }

        /// <summary>
        /// Get the playlist agent.
        /// </summary>
        /// <param name="playlistId"></param>
        /// <returns></returns>
        public object GetTargetAgentByPlaylistId(string playlistId)
        {
            return PlaylistServiceMO.GetInstanceFromMORepo().GetTargetByPlaylistId(playlistId);
        }

        public int GetChannelByPlaylistId(string playlistId)
        {
            return PlaylistServiceMO.GetInstanceFromMORepo().GetChannelByPlaylistId(playlistId);
        }

        public void RedundantUpdateReceived(string playlistName, int playlistUpdateVersion, IPlaylist plist)
        {
            // do nothing 
        }

        public bool CreateRundownDictionary()
        {
            return PlaylistService.CreateRundownDictionary();
        }

        public void AddRundownVersionBmml(string PlaylistName, int Version, string Bmml)
        {
            PlaylistService.AddRundownVersionBmml(PlaylistName, Version, Bmml);
        }

        public bool DictionaryHasRundown(string RundownName)
        {
            return PlaylistService.DictionaryHasRundown(RundownName);
        }

        public string GetStoredBmml(string PlaylistName)
        {
            return PlaylistService.GetStoredBmml(PlaylistName);
        }

        public int GetStoredVerNumber(string playlistName)
        {
            return PlaylistService.GetStoredVerNumber(playlistName);
        }

        public void ReplaceRundownVersion(string playlistName, int playlistUpdateVersion, string RawBmml)
        {
            PlaylistService.ReplaceRundownVersion(playlistName, playlistUpdateVersion, RawBmml);
        }

        public bool RundownDictionaryExists()
        {
            return PlaylistService.RundownDictionaryExists();
        }

        /// <summary>
        /// Updated implementation that gets a new structure each time
        /// </summary>
        /// <param name="thePlaylist"></param>
        /// <param name="StatusRollingCount"></param>
        /// <returns></returns>
        public IOperationState GetNewPlaylistOperationState(string thePlaylist, int StatusRollingCount)
        {
            // The rolling count is not passed on; every call asks for a new state for the
            // playlist.
            return PlaylistService.GetNewPlaylistOperationState(thePlaylist); 
        }

        public void ReportHeartBeat()
        {
        }


        public IList GetAllChannelsAvailable()
        {
            return PlaylistService.GetAllChannelsAvailable();
        }


        public void EnableIngestPlugins(bool enabled)
        {
            PlaylistService.EnableIngestPlugins(enabled);
        }

        public bool GetIngestPluginState()
        {
            // The ingest plugin state is reported as the offline mode flag of the service.
            return PlaylistService.OfflineModeEnabled;
        }

        public void IngestData(IPlaylist playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
        {
            PlaylistService.SendDataForIngest(playlist, playlistItem, optionData);
        }

        /// <summary>
        /// Returns an empty list of playlists for the given group.
        /// </summary>
        /// <param name="playlistGroupID"></param>
        /// <returns></returns>
        public List<IPlaylist> GetAllPlaylistsByGroupID(string playlistGroupID)
        {
            return new List<IPlaylist>();
        }

        /// <summary>
        /// This will send a macro to HMS objects to be executed BY REFERENCE TO ITS CORRESPONDING HMS
        /// CHANNEL, not by reference to the ID of the HMS along with the channel provided.
        /// </summary>
        /// <param name="macroName"></param>
        /// <param name="channel"></param>
        public void ExecuteMacro(Macro macroName, int channel)
        {
            PlaylistService.ExecuteMacro(macroName, channel);
        }

        /// <summary>
        /// Only "UpdateAvailablePlaylistStatus" is handled; any other command name is ignored
        /// without error.
        /// </summary>
        public void SubmitCommand(string commandName, object[] args)
        {
            switch (commandName)
            {
                case "UpdateAvailablePlaylistStatus":
                    UpdateAvailablePlaylistStatus(args);
                    break;
            }
        }

        // NOTE: Not remoted
        public List<Macro> AvailableMacros
        {
            get { return PlaylistService.AvailableMacros; }
        }

        private void UpdateAvailablePlaylistStatus(object[] args)
        {
            // Fewer than three arguments are ignored; args itself must not be null.
            if (args.Length >= 3)
            {
                string playlistId = args[0] as string;
                // The log text is read but not passed on.
                string logText = args[1] as string;
                // The third argument must be a boxed bool; null or another type makes this cast
                // throw.
                bool available = (bool)args[2];
                PlaylistService.UpdatePlaylistAvailability(playlistId, available);
            }
        }

        #endregion

    }
}
