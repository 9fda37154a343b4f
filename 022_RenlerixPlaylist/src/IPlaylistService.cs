/*
 * Declares a playlist service that also answers pings and reports its heartbeat. Most lookups take
 * a playlist ID string and return that playlist's channel, target agent, command service factory,
 * options or operation state. Data enters through ingest, macro execution and command submission
 * calls. A separate group stores rundown Bmml text under a playlist name together with an integer
 * version number. Redundant updates carry a playlist name, an update version and the playlist
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Communications;
using Renlerix.Communications.Services;
using Renlerix.Target;
using Renlerix.Utility.Options;
using Renlerix.Command;
using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Playlist
{
	public interface IPlaylistService : IService, IPingable
    {
        #region Ping Service
        /// <summary>
        /// On MasterAlive, the service will report its alive status.
        /// </summary>
        void ReportHeartBeat();
		#endregion  

        #region properties
        List<Macro> AvailableMacros { get; }
        string GlobalPlaylistViewerConfig { get; set; }
        IList PlaylistsWithoutItems { get; }
        #endregion

        #region methods
        void Close(string playlistID);

        void EnableIngestPlugins(bool enabled);
        void ExecuteMacro(Macro macroName, int channel);
        HealthStatus[] GetHMSStatuses();
        int GetHMSStatusVersion();
        bool GetIngestPluginState();
        /// <summary>
        /// Unlike GetPlaylistOperationState, this takes a rolling count for statuses along with the
        /// playlist name.
        /// </summary>
        IOperationState GetNewPlaylistOperationState(string thePlaylist, int StatusRollingCount);
        IList GetPlaylistStatuses(string thePlaylistID);
        object GetTargetAgentByPlaylistId(string playlistId);
        int GetChannelByPlaylistId(string playlistId);
        List<IPlaylist> GetAllPlaylistsByGroupID(string playlistGroupID);
        ICommandServiceFactory GetCommandServiceFactoryForPlaylist(string playlistId);
        ILoadedPlaylistState GetLoadedPlaylistState(string thePlaylist);
        Dictionary<string, OptionCollection> GetOptionsForPlaylist(string playlistId);
        /// <summary>
        /// Same lookup as the overload above, but also takes a list of playlist item IDs.
        /// </summary>
        Dictionary<string, OptionCollection> GetOptionsForPlaylist(string playlistId, List<string> playlistItemIDs);
        IOperationState GetPlaylistOperationState(string thePlaylist);
        bool HasPlaylist(string playlistId);
        void ReLoadPlaylist(string playlistId);
        /// <summary>
        /// Takes the playlist, one of its items and the option data as a dictionary from string
        /// keys to option collections.
        /// </summary>
        void IngestData(IPlaylist playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData);

        void AddRundownVersionBmml(string PlaylistName, int Version, string Bmml);
        IPlaylist CreatePlaylist(string id);
        /// <summary>
        /// The rundown store can be created here and then checked with RundownDictionaryExists and
        /// DictionaryHasRundown.
        /// </summary>
        bool CreateRundownDictionary();
        bool DictionaryHasRundown(string RundownName);
        IList GetAllChannelsAvailable();
        string GetStoredBmml(string PlaylistName);
        int GetStoredVerNumber(string playlistName);
        void RedundantUpdateReceived(string playlistName, int playlistUpdateVersion, IPlaylist plist);
        /// <summary>
        /// Replaces the stored Bmml for a playlist name, using the same version number that
        /// GetStoredVerNumber reads back.
        /// </summary>
        void ReplaceRundownVersion(string playlistName, int playlistUpdateVersion, string RawBmml);
        bool RundownDictionaryExists();
        TargetDefiner GetTarget(string theTargetID);
        void SubmitCommand(string commandName, object[] args);
        #endregion methods
    }
}
