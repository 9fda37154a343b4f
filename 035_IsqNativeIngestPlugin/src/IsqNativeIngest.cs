using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Renlerix.Isq.Plugin;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Isq.HealthStatusLib;

using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Utility.Options;

namespace IsqNativeIngestPlugin
{
    public class IsqNativeIngest : IIngestPlugin
    {
        /// <summary>
        /// Received Data event is raised when a watched file has been received or when
        /// data from a protocol is received
        /// </summary>
        public event ReceivedDataDelegate ReceivedData;

        /// <summary>
        /// ReceivedMultipleData is called when ReceivedData must be called multiple times.  Mainly for custom ingest
        /// methods that pull multiple rundowns from a single data source during one signal.
        /// </summary>
        public event ReceivedMultipleDataDelegate ReceivedMultipleData;

        /// <summary>
        /// The output message event raises when there is a message to send out
        /// </summary>
        public event IngestMessageDelegate OutputMessage;

        // local copy of the value of the enable property
        private bool mEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public IsqNativeIngest()
        {
            // disable the plugin by default, until the manager reads our ini and decides to enable us.
            mEnabled = false;
        }

        /// <summary>
        /// The health status changed event is raised when the enabled state is changed
        /// </summary>
        public event HealthStatusChangedDelegate HealthStatusChanged;

        /// <summary>
        /// WaitForMultipleRundowns is called before ingesting multiple rundowns within one signal processing
        /// invocation (i.e. ReceivedMultipleData event is used).
        /// </summary>
        /// <param name="numRundowns">The number of rundowns that will be ingested</param>
        /// <remarks>The ingest plugin may wait for some time before returning.  To wait for a
        /// specified time would mean a heavy dependency on the total expected time needed
        /// to calculate and distribute the rundowns.</remarks>
        public void WaitForMultipleRundowns(int numRundowns)
        {
            //we don't care how many there are
        }

        /// <summary>
        /// CanIngestData tells the manager it can handle datatype, where the format of data is dependant
        /// on the plugin.  For instance, a plugin may know how to ingest ENPS and AP Datatype "character"
        /// and a different plugin may only ingest ENPSXML and AP's "Action" format.
        /// </summary>
        /// <param name="playlist">IPlaylist to ingest</param>
        /// <returns>true if this plugin can ingest this playlist.  Not how the plugin is going to
        /// ingest it, but does the plugin understand the playlist object.</returns>
        public bool CanIngestData(object playlist)
        {
            // if it's an IPlaylist, then we can ingest
            return (playlist is IPlaylist);
        }

        /// <summary>
        /// IngestData has the plugin checking if the data passed is a IPlaylist and preparing to ingest
        /// it for eventual output.
        /// 
        /// If the playlist needs some special editing done, it may do that.  Depending on data ingested,
        /// some properties, like target controller, may need to be set before the playlist can be sent to
        /// the text manager.
        /// </summary>
        /// <param name="playlist"></param>
        /// <returns>IPlaylist we ingested.</returns>
        public object IngestData( object playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData )
        {
            // Passes a non-IPlaylist object on as null, so the result is null rather than an
            // exception. CanIngestData is the check that is meant to keep such objects out.
            return AddTargetInformationAndPropagateAsUpdate(playlist as IPlaylist, playlistItem, optionData);
        }

        /// <summary>
        /// Enables or disables the ingest plugin
        /// </summary>
        public bool Enabled
        {
            get
            {
                return mEnabled;
            }
            set
            {
                // The field is set before the event is raised, so handlers read the new state
                // through HealthReport.
                mEnabled = value;
                // The handler list is read twice here, in the null check and in the call. A
                // handler removed on another thread in between could leave a null delegate to
                // call.
                if (HealthStatusChanged != null)
                {
                    // Builds a fresh HealthStatus for each raise, reflecting the value just
                    // stored.
                    HealthStatusChanged(this, HealthReport);
                }
            }
        }

        /// <summary>
        /// Some plugins should always be on.  If this returns true, then this system should always be enabled.
        /// </summary>
        public bool AlwaysOn
        {
            // Always true, so the manager is told this plugin should stay enabled whatever the
            // configuration says.
            get { return true; }
        }

        /// <summary>
        /// a helpful value describing the health of this system
        /// </summary>
        public HealthStatus HealthReport
        {
            get
            {
                // A new report is made on each read. It always carries exactly one message, chosen
                // by the enabled flag.
                HealthStatus status = new HealthStatus(HealthStatus.SystemName.none, Name);
                if (mEnabled)
                {
                    status.AddMessage("INI Enabled, Editing Allowed", HealthStatus.HealthState.ok);
                }
                else
                {
                    // Disabled is reported as a warning, not an error, so the plugin stays listed
                    // while editing is turned off.
                    status.AddMessage("INI Disabled, Editing Unavailable", HealthStatus.HealthState.warning);
                }
                return status;
            }
        }

        /// <summary>
        /// AssemblyName returns the assembly name portion of the .dll file
        /// </summary>
        public string AssemblyName
        {
            get
            {
                // This must match the file name the plugin is deployed under.
                return "ingest_INI.dll";
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return "Provides support for iSQ's native playlist format from iSQ Viewers for editing.";
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                // The name comes from the manager's primary-plugin constant, so this plugin is the
                // one the manager treats as its primary ingest plugin.
                return IngestPluginManager.sPrimaryIngestPluginName;
            }
        }

        /// <summary>
        /// Version
        /// </summary>
        public string Version
        {
            get
            {
                return "1.0.0.0";
            }
        }

        /// <summary>
        /// ConfigurationDialog returns the form for the plugin configuration.  When the plugin manager
        /// is ready to issue this call, the form should be initialized to its saved state from an
        /// ini file and ready to present to the user.
        /// </summary>
        public Form ConfigurationDialog
        {
            get
            {
                // No configuration form is offered; the caller gets null.
                return null;
            }
        }

        /// <summary>
        /// OpenPlugin performs plugin initialization prior to use.  This is separate from the constructor
        /// in that this can be time consuming and not wanted in the constructor.
        /// </summary>
        public bool OpenPlugin()
        {
            // Opening turns the plugin on directly, without raising HealthStatusChanged; only the
            // Enabled setter raises it.
            mEnabled = true;
            return true;
        }

        /// <summary>
        /// ClosePlugin closes the plugin, releasing any resources
        /// </summary>
        public bool ClosePlugin()
        {
            // Closing likewise turns the plugin off without raising HealthStatusChanged.
            mEnabled = false;
            return true;
        }

        /// <summary>
        /// SubmitCommand sends commands to the plugin for performing some action.
        /// </summary>
        /// <param name="cmd">Command that should be performed</param>
        /// <param name="args">arguments to the command as appropriate.</param>
        public void SubmitCommand(string cmd, object[] args)
        {
            //no commands or queries implemented.
        }

        /// <summary>
        /// Like SubmitCommand, except for commands that return a response that can be used or displayed
        /// </summary>
        /// <param name="cmd">Command that should be performed</param>
        /// <param name="args">arguments to the command as appropriate.</param>
        /// <returns>Any return desired</returns>
        public object SubmitQuery(string cmd, object[] args)
        {
            //no commands or queries implemented.
            return null;
        }

        /// <summary>
        /// Sends out a message using the output message event.
        /// </summary>
        /// <param name="msg"></param>
        private void SendMessage(string msg)
        {
            // raise the output message event
            if (OutputMessage != null)
            {
                // Messages are dropped silently when nobody has subscribed.
                OutputMessage(this, msg);
            }
        }

        /// <summary>
        /// Adds the target information to the playlist if it is lyric.
        /// Processes options metadata.
        /// Then modifies the playlist with the calculated MO ID.
        /// </summary>
        /// <param name="thePlaylist">The lyric playlist ingested from the INI Viewer's INI file.</param>
        /// <param name="optionData">Contains dictionary of option metadata.</param>
        /// <returns>The given playlist.</returns>
        public IPlaylist AddTargetInformationAndPropagateAsUpdate(IPlaylist thePlaylist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
        {
            // If we cannot ingest the playlist, then we cannot add target info to the playlist.
            if (thePlaylist == null)
            {
                // A null playlist gives a null result. Through IngestData this also covers any
                // object that is not an IPlaylist, because the "as" cast turns it into null.
                return null;
            }
            try
            {
                // Holds the repository's playlist-service instance as the lock object, so this
                // pass over the items does not interleave with any other code that locks on the
                // same instance. The same instance is fetched again inside the loop for each item.
                lock (PlaylistServiceMO.GetInstanceFromMORepo())
                {
                    // Only the concrete Playlist class gets the extra option-collection entries;
                    // other IPlaylist implementations go straight to the item loop. This runs
                    // before any item is processed, so every item below sees the added entries.
                    if (thePlaylist is Playlist)
                        (thePlaylist as Playlist).AddHardcodedOptionsIntoOptionCollection();
                    //for each playlist item of given playlist
                    foreach (IPlaylistItem item in thePlaylist.PlaylistItems)
                    {
                        //that has the target set to null
                        // and is an instance of LyricPlaylistItem object
                        if (item.Target == null
                            && item is Renlerix.Lyric.Playlist.LyricPlaylistItem)
                        {
                            // An item that already has a target keeps it. Only lyric items with no
                            // target are given one here, chosen by their physical channel, so two
                            // items on the same channel get the target definer for the same
                            // channel string.
                            Renlerix.Lyric.Playlist.LyricPlaylistItem lpi = item as Renlerix.Lyric.Playlist.LyricPlaylistItem;
                            //Allows the editing of targetdefiners per server
                            (lpi as BasePlaylistItem).ChangeTarget(Renlerix.Lyric.Playlist.LyricTargetDefiner.GetTargetDefiner(item.PhysicalChannel.ToString()));
                        }
                        //get the option data for playlist item and set the appropriate mo id and processed options date
                        Renlerix.Playlist.PlaylistService.PlaylistServiceMO.GetInstanceFromMORepo().AddOldOptionInformation(item, thePlaylist, playlistItem, optionData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lock, the target assignment or the option step ends the
                // loop early. It is only traced, and the playlist is still returned, so items
                // after the failing one may have no target or option data while the caller gets no
                // error.
                Trace.WriteLine("Native Ingest failed during AddTargetInfo... because: " + ex.Message);
            }
            // Always the same instance that was passed in, changed in place, never a copy.
            return thePlaylist;
        }
    }
}
