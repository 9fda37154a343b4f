/*
 * Declares two contracts. One is an agent that drives output targets: taking, stopping and
 * unpausing items, loading items and playlists, and reporting channels, scenes, transitions,
 * statuses and display data, with generic commands and queries. The other is a playlist that can
 * be enumerated and searched by index or ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renlerix.Status;
using Renlerix.Target;
using Renlerix.Asset;
using System.IO;

namespace Renlerix.Playlist.PlaylistService
{
    public interface ITargetAgent
    {
        event BoolStringDelegate TargetAvailable;
        event EventHandler DataUpdated;

        void Take(IPlaylistItem theItem);
        /// <summary>
        /// Overload of Take that also passes in and out effect names with a duration for each.
        /// </summary>
        void Take( IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration );
        void Stop(IPlaylistItem theItem);
        void SpecificStop( IPlaylistItem theItem );
        void Unpause(IPlaylistItem theItem, int count);
        bool LoadItem( IPlaylistItem item);

        TargetDefiner[] GetTargetDefinitions();
        TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName);
        bool SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist);
        IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName);
        bool StartPluginApplication();
        /// <summary>
        /// Takes the caller's update counter as well as the channel; GetUpdateCounter reads the
        /// current counter for a channel.
        /// </summary>
        Dictionary<string, string> GetItemStatuses(int Channel, int yourUpdateCounter);
        int GetUpdateCounter(int channel);
        void ClosePlugin();
        System.Collections.ArrayList GetChannels();
        List<string> GetSceneTransitions(string itemId, int channel);
        void ActivateTransition(string itemId, string transitionName, int Channel);
        string ActiveTransition(string itemId, int Channel);
        string GetSceneName(string itemId, int Channel);
        string GetSceneDesc(string itemId, int Channel);
        Guid TargetAgentName { get; }
        MemoryStream GetOutputTypeBitmap();
        string GetTargetAgentNameAsString();
        string GetDisplayName();
        Dictionary<string, IStatus> GetUnavailableItems(string PlaylistID);
        /// <summary>
        /// SubmitCommand takes params, so callers can list arguments inline, but SubmitQuery needs
        /// an explicit object array.
        /// </summary>
        void SubmitCommand(string commandName, params object[] args);
        object SubmitQuery(string queryName, object[] args);
    }

    /// <summary>
    /// Extends IEnumerable, so foreach walks the items; FindItem is overloaded by int index and
    /// string ID, and IndexOf maps an item back to its index.
    /// </summary>
    public interface IWorkingPlaylist : IEnumerable<IPlaylistItem>
    {
        int ItemCount { get; }
        bool ContainsItem(string id);
        IPlaylistItem FindItem(int index);
        IPlaylistItem FindItem(string id);
        int IndexOf(IPlaylistItem playlistItem);
    }
}
