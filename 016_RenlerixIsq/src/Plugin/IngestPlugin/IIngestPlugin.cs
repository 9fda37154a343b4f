using System;
using System.Collections.Generic;

using Renlerix.Playlist;
using Renlerix.Utility.Options;
using Renlerix.Playlist.PlaylistService;



namespace Renlerix.Isq.Plugin.IngestPlugin
{
    /// <summary>
    /// Raised with the sending plugin so handlers can tell several ingest sources apart.
    /// </summary>
    public delegate void ReceivedDataDelegate(IIngestPlugin sender, object data);

    public delegate void ReceivedMultipleDataDelegate(IIngestPlugin sender, object[] data);

    /// <summary>
    /// Provides a central location for accepting messages from the ingest plugin
    /// that can be placed in a log or display window
    /// </summary>
    /// <param name="msg">The message to output</param>
    public delegate void IngestMessageDelegate(IIngestPlugin sender, string msg);

    public interface IIngestPlugin : IISQPlugin
    {
        /// <summary>
        /// Lets the host pick a plugin able to handle a playlist before calling IngestData.
        /// </summary>
        bool CanIngestData(Object playlist);

        /// <summary>
        /// Returns null if there was an error.  Otherwise, it returns a media object containing
        /// the ingested data.
        /// </summary>
        object IngestData(Object playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData);

        /// <summary>
        /// Loop, waiting for all rundowns to download by blocking main thread.
        /// </summary>
        /// <param name="numRundowns">Number of rundowns expected to be downloaded</param>
        void WaitForMultipleRundowns(int numRundowns);

        /// <summary>
        /// Can be switched at runtime by the host.
        /// </summary>
        bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// A plugin that is always on is expected to keep ingesting regardless of the Enabled
        /// switch.
        /// </summary>
        bool AlwaysOn
        {
            get;
        }

        event ReceivedDataDelegate ReceivedData;

        event ReceivedMultipleDataDelegate ReceivedMultipleData;

        /// <summary>
        /// Subscribe to this event to get "log/output" messages from the ingest plugin
        /// </summary>
        event IngestMessageDelegate OutputMessage;
    }
}
