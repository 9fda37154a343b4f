/*
 * Connects a TCP listener to a CAMIO playlist translation service and passes translated playlists
 * and raw traffic text to the host through this plugin's events. OpenPlugin builds the
 * context-menu items and calls Start. Start creates the listener with the two end tags, the
 * translation service, a heartbeat-check timer and a playlist notifier, then starts them.
 * ClosePlugin calls Stop, which halts them again. Playlists are forwarded only while mEnabled is
 * true and a subscriber exists. Every three seconds the timer rebuilds the health status from the
 * static LastHeartbeatTimestamp and raises HealthStatusChanged only when the level has moved
 * between Normal, Warning and Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using System.Threading;
using Renlerix.Camio;
using Renlerix.Camio.Playlist.Translation;
using Renlerix.Playlist;
using Renlerix.Utility.Options;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.Service.Plugins.CamioIngestion;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;

namespace IsqCamioIngestPlugin
{
    public class IsqCamioIngest : IIngestPlugin, IISQPlugin
    {
        /// <summary>
        /// Combined subscribers of ReceivedData, invoked from
        /// mCamioTranslator_ReceivedPlaylistEvent when the plugin is enabled.
        /// </summary>
        private ReceivedDataDelegate receivedDataHandler;

        /// <summary>
        /// Combined subscribers of ReceivedMultipleData, invoked for batches of playlists from the
        /// translation service.
        /// </summary>
        private ReceivedMultipleDataDelegate receivedMultipleDataHandler;

        /// <summary>
        /// Shared by SendMessage and the translator's traffic event, so start-up errors and CAMIO
        /// traffic reach the host on the same channel.
        /// </summary>
        private IngestMessageDelegate outputMessageHandler;

        /// <summary>
        /// Raised by the heartbeat timer on a level change and by every set of Enabled.
        /// </summary>
        private HealthStatusChangedDelegate healthStatusChangedHandler;

        /// <summary>
        /// Explicit accessors marked Synchronized lock the instance while combining or removing, so
        /// concurrent subscriptions from different threads are not lost.
        /// </summary>
        public event ReceivedDataDelegate ReceivedData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.receivedDataHandler = (ReceivedDataDelegate)Delegate.Combine(this.receivedDataHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.receivedDataHandler = (ReceivedDataDelegate)Delegate.Remove(this.receivedDataHandler, value);
            }
        }

        public event ReceivedMultipleDataDelegate ReceivedMultipleData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.receivedMultipleDataHandler = (ReceivedMultipleDataDelegate)Delegate.Combine(this.receivedMultipleDataHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.receivedMultipleDataHandler = (ReceivedMultipleDataDelegate)Delegate.Remove(this.receivedMultipleDataHandler, value);
            }
        }

        public event IngestMessageDelegate OutputMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.outputMessageHandler = (IngestMessageDelegate)Delegate.Combine(this.outputMessageHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.outputMessageHandler = (IngestMessageDelegate)Delegate.Remove(this.outputMessageHandler, value);
            }
        }

        public event HealthStatusChangedDelegate HealthStatusChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.healthStatusChangedHandler = (HealthStatusChangedDelegate)Delegate.Combine(this.healthStatusChangedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.healthStatusChangedHandler = (HealthStatusChangedDelegate)Delegate.Remove(this.healthStatusChangedHandler, value);
            }
        }

        /// <summary>
        /// Static, so every instance shares one dialog; OpenPlugin creates it only when it is still
        /// null, and subscribes to VisibleChanged only at that creation.
        /// </summary>
        private static ConfigurationDialog configurationDialog;

        /// <summary>
        /// Thresholds in whole seconds since LastHeartbeatTimestamp: under 45 is Normal, 45 to 89
        /// is Warning, and 90 or more is Error.
        /// </summary>
        public const int HeartbeatWarningSpan = 45;
        public const int HeartbeatErrorSpan = 90;
        /// <summary>
        /// Timer period in milliseconds, so the level is rechecked about every three seconds.
        /// </summary>
        public const double HeartbeatCheckInterval = 3000;

        /// <summary>
        /// Closing tags the listener looks for; received text is handed on once it contains either
        /// one.
        /// </summary>
        private const string BmmlTag = "</bmml:bmml>";
        private const string HelloTag = "</hello>";
        private const string RetrievalFailed = "Get active running orders failed.";


        //The following timestamp is used to determine if the plugin has received data recently
        //from any source. The Heartbeat will update the timestamp
        public static DateTime LastHeartbeatTimestamp;

        /// <summary>
        /// Created in Start around the translation service and stopped in Stop.
        /// </summary>
        private AvailablePlaylistNotifier availablePlaylistNotifier;

        private bool mEnabled;
        private Renlerix.Camio.CamioPlaylistService mCamioTranslator;

        /// <summary>
        /// Level from the latest GenerateHealthStatus call; the timer compares it before and after
        /// a call to detect a change.
        /// </summary>
        private HealthStatusLevel mStatusLevel = HealthStatusLevel.Normal;

        private ToolStripMenuItem mNewRundownMenuItem = null;
        private ToolStripMenuItem mDumpBMMLMenuItem = null;

        /// <summary>
        /// Remembers the last folder picked for a BMML dump so the next dialog opens there.
        /// </summary>
        private string mLastFolderSelected = null;

        private System.Timers.Timer mHeartbeatCheckTimer = null;


        /// <summary>
        /// Starts disabled and resets the shared timestamp, so the plugin reports Normal for its
        /// first 45 seconds even before any data arrives.
        /// </summary>
        public IsqCamioIngest()
            : base()
        {
            mEnabled = false;
            LastHeartbeatTimestamp = DateTime.Now;
        }

        private void Start()
        {
            try
            {
                // The shared playlist service is created only if nothing else has set it already.
                if (PlaylistHelper.LocalService == null)
                {
                    PlaylistHelper.LocalService = new Renlerix.Playlist.PlaylistServer.PlaylistRemoteService();
                }

                int port;
                // Falls back to port 10542 when the CamioPort app setting is missing or is not an
                // integer.
                if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["CamioPort"], out port))
                    port = 10542;
                
                // The decoder turns received bytes into text as UTF-8.
                IServer server = new Renlerix.Camio.ListenerService.Server("CAMIO Listener", port, Encoding.UTF8.GetDecoder());
                server.AddEndTag(HelloTag);
                server.AddEndTag(BmmlTag);
                mCamioTranslator = new CamioPlaylistService(server);

                mCamioTranslator.ReceivedPlaylistEvent += new CamioPlaylistService.PlaylistReceivedDelegate(mCamioTranslator_ReceivedPlaylistEvent);
                mCamioTranslator.ReceivedMultiplePlaylistsEvent += new CamioPlaylistService.PlaylistReceivedMultiDataDelegate(mCamioTranslator_ReceivedMultiplePlaylistsEvent);
                mCamioTranslator.SentOrReceivedDataEvent += new Renlerix.StringDelegate(mCamioTranslator_SentOrReceivedDataEvent);
                mHeartbeatCheckTimer = new System.Timers.Timer(HeartbeatCheckInterval);
                mHeartbeatCheckTimer.Elapsed += new ElapsedEventHandler(mHeartbeatCheckTimer_Elapsed);
                // The notifier wraps the same translation service instance, so both act on one
                // CAMIO connection.
                availablePlaylistNotifier = new AvailablePlaylistNotifier(mCamioTranslator);

                // mEnabled is set before the services start, so a playlist arriving at once is not
                // dropped by the enabled check in the event handlers.
                mEnabled = true;
                mCamioTranslator.Start();
                mHeartbeatCheckTimer.Start();

                availablePlaylistNotifier.Start();
            }
            catch (Exception ex)
            {
                // A "stream cannot be null" message, compared ignoring case, is reworded as a
                // missing CamioTranslation.xml; any failure is reported through OutputMessage and
                // leaves the plugin disabled.
                String errMsg = ex.Message;
                if (ex.Message.ToLower().Equals("stream cannot be null"))
                    errMsg = "plug-in cannot find CamioTranslation.xml";
                SendMessage("Failed to start because " + errMsg);
                Trace.WriteLine(ex.ToString());
                mEnabled = false;
            }
        }

        /// <summary>
        /// Passes each piece of sent or received CAMIO text straight to OutputMessage subscribers.
        /// </summary>
        void mCamioTranslator_SentOrReceivedDataEvent(String theMessage)
        {
            if (outputMessageHandler != null)
                outputMessageHandler(this, theMessage);
        }

        /// <summary>
        /// GenerateHealthStatus updates mStatusLevel as a side effect, so reading the field before
        /// and after shows whether the level moved. If the span goes from 44 to 47 seconds, Normal
        /// becomes Warning and the event fires once; later ticks still at Warning raise nothing.
        /// </summary>
        void mHeartbeatCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            HealthStatusLevel oldState = mStatusLevel;
            HealthStatus status = GenerateHealthStatus();
            HealthStatusLevel newState = mStatusLevel;
            if (oldState != newState)
            {
                if (healthStatusChangedHandler != null)
                    healthStatusChangedHandler(this, status);
            }
        }

        private int GetCAMIOTimeoutSpanInSeconds()
        {
            // The cast truncates to whole seconds, so 44.9 seconds counts as 44 and is still
            // Normal.
            return (int)(DateTime.Now - LastHeartbeatTimestamp).TotalSeconds;
        }

        private HealthStatus GenerateHealthStatus()
        {
            // The online or offline message depends only on mEnabled. The connection message and
            // mStatusLevel depend only on the heartbeat age, so a disabled plugin can still report
            // a Normal level.
            HealthStatus status = new HealthStatus(HealthStatus.SystemName.ISQ, Name);

            if (mEnabled)
            {
                status.AddMessage("CAMIO Ingest in Online Mode", HealthStatus.HealthState.Normal);
            }
            else
            {
                status.AddMessage("CAMIO Ingest in Offline Mode", HealthStatus.HealthState.Error);
            }

            int timeoutSpan = GetCAMIOTimeoutSpanInSeconds();
            if (timeoutSpan < HeartbeatWarningSpan)
            {
                mStatusLevel = HealthStatusLevel.Normal;

                // all clear
                status.AddMessage("CAMIO is Connected", HealthStatus.HealthState.Normal);
            }
            else if (timeoutSpan < HeartbeatErrorSpan)
            {
                mStatusLevel = HealthStatusLevel.Warning;

                status.AddMessage("CAMIO may not be responding", HealthStatus.HealthState.Warning);
            }
            else
            {
                mStatusLevel = HealthStatusLevel.Error;

                // error
                status.AddMessage("CAMIO is not available", HealthStatus.HealthState.Error);
            }

            return status;
        }

        /// <summary>
        /// Batches are dropped when the plugin is disabled or has no subscriber.
        /// </summary>
        private void mCamioTranslator_ReceivedMultiplePlaylistsEvent(IPlaylist[] playlists)
        {
            if (receivedMultipleDataHandler != null && mEnabled)
                receivedMultipleDataHandler(this, playlists);
        }

        /// <summary>
        /// The return value tells the caller whether a subscriber actually got the playlist; it is
        /// false when the plugin is disabled or nobody is subscribed.
        /// </summary>
        private bool mCamioTranslator_ReceivedPlaylistEvent(IPlaylist playlist)
        {
            bool handed = receivedDataHandler != null && mEnabled;
            if (handed)
                receivedDataHandler(this, playlist);
            return handed;
        }

        /// <summary>
        /// Clears mEnabled first so callbacks already in flight stop forwarding. The timer is
        /// disposed and set to null, so a later Start builds a new one.
        /// </summary>
        private void Stop()
        {
            mEnabled = false;
            if (mCamioTranslator != null)
            {
                mCamioTranslator.Stop();
                mCamioTranslator.ReceivedPlaylistEvent -= new CamioPlaylistService.PlaylistReceivedDelegate(mCamioTranslator_ReceivedPlaylistEvent);
            }
            if (mHeartbeatCheckTimer != null)
            {
                mHeartbeatCheckTimer.Stop();
                mHeartbeatCheckTimer.Elapsed -= new ElapsedEventHandler(mHeartbeatCheckTimer_Elapsed);
                mHeartbeatCheckTimer.Dispose();
                mHeartbeatCheckTimer = null;
            }

            if (availablePlaylistNotifier != null)
                availablePlaylistNotifier.Stop();
        }

        private void SendMessage(string msg)
        {
            if (outputMessageHandler != null)
                outputMessageHandler(this, msg);
        }


        #region PluginContext Menu Item Handlers

        void mNewRundownMenuItem_Click(object sender, EventArgs e)
        {
            RequestRunningOrder();
        }
       

        /// <summary>
        /// Does nothing until Start has assigned the translation service; it is reached from the
        /// menu, from RefreshData and from every set of Enabled.
        /// </summary>
        private void RequestRunningOrder()
        {
            if (mCamioTranslator != null)
            {
                mCamioTranslator.RequestRunningOrder();
            }
        }



        /// <summary>
        /// Prompts for a folder, starting at the one remembered from the last dump, and asks the
        /// translation service to save BMML there. Cancelling keeps the remembered folder unchanged
        /// and saves nothing.
        /// </summary>
        void mDumpBMMLMenuItem_Click(object sender, EventArgs e)
        {
            if (mCamioTranslator != null)
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;

                if (mLastFolderSelected != null && mLastFolderSelected != String.Empty)
                {
                    folderBrowserDialog.SelectedPath = mLastFolderSelected;
                }

                DialogResult result = folderBrowserDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    mLastFolderSelected = folderBrowserDialog.SelectedPath;
                    mCamioTranslator.SaveBMML(folderBrowserDialog.SelectedPath);
                }
            }
        }

        #endregion

        #region --IIngestPlugin--
        /// <summary>
        /// Returns true only for strings, but IngestData only traces and returns null; playlists
        /// arrive through the socket listener.
        /// </summary>
        public bool CanIngestData(object playlist)
        {
            //we're only allowing input from a socket stream
            return playlist is string;
        }

        public object IngestData(object playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
        {
            Trace.WriteLine(Name + ": Playlist cannot be ingested through this method.  Only data from a socket source is allowed");
            return null;
        }
        #endregion

        #region --IISQPlugin--
        public bool Enabled
        {
            get { return mEnabled; }
            // Setting either true or false requests a running order and pushes a freshly generated
            // health report, so re-enabling the plugin asks the translation service for current
            // data at once.
            set
            {
                mEnabled = value;
                RequestRunningOrder();
                if (healthStatusChangedHandler != null)
                    healthStatusChangedHandler(this, this.HealthReport);
            }
        }

        public bool AlwaysOn
        {
            get { return false; }
        }

        public string AssemblyName
        {
            get { return "ingest_Camio.dll"; }
        }

        public string Description
        {
            get { return "Allows BMML output from CAMIO to be ingested"; }
        }

        public string Name
        {
            get { return "iSQ CAMIO Ingest"; }
        }

        public string Version
        {
            get { return "1.0.0.0"; }
        }


        public Form ConfigurationDialog
        {
            get
            {
                return configurationDialog;
            }
        }
        
        /// <summary>
        /// The menu items are rebuilt on every open, and SubmitQuery hands them to the host. The
        /// method returns true even when Start fails; that failure is reported through
        /// OutputMessage instead.
        /// </summary>
        public bool OpenPlugin()
        {
            if (configurationDialog == null)
            {
                configurationDialog = new ConfigurationDialog();
                configurationDialog.VisibleChanged += this.OnConfigurationDialogVisibleChanged;
            }
            
            mNewRundownMenuItem = new ToolStripMenuItem("Request New Rundown", Renlerix.Isq.Service.Plugins.CamioIngestion.Properties.Resources.CamioMiniIcon.ToBitmap());
            mNewRundownMenuItem.Click += new EventHandler(mNewRundownMenuItem_Click);
            mDumpBMMLMenuItem = new ToolStripMenuItem("Dump BMML to File", Renlerix.Isq.Service.Plugins.CamioIngestion.Properties.Resources.CamioMiniIcon.ToBitmap());
            mDumpBMMLMenuItem.Click +=new EventHandler(mDumpBMMLMenuItem_Click);
            Start();
            return true;
        }

        /// <summary>
        /// Unhooks the rundown menu handler and stops the services; the method returns false.
        /// </summary>
        public bool ClosePlugin()
        {
            mNewRundownMenuItem.Click -= new EventHandler(mNewRundownMenuItem_Click);
            Stop();
            return false;
        }

        /// <summary>
        /// Sets the number of rundown updates to wait for before they are grouped together
        /// </summary>
        /// <param name="numRundowns">The number of expected rundown updates</param>
        public void WaitForMultipleRundowns(int numRundowns)
        {
            // Has no effect before Start has created the translation service.
            if (mCamioTranslator != null)
            {
                mCamioTranslator.ExpectedUpdates = numRundowns;
            }
        }

        public HealthStatus HealthReport
        {
            // Each read builds a new status, which also updates mStatusLevel.
            get { return GenerateHealthStatus(); }
        }

        public void SubmitCommand(string cmd, object[] args)
        {
        }

        /// <summary>
        /// GetPluginContextItems returns the query names that fetch each menu item, and those names
        /// return the items built in OpenPlugin, which are null before it runs. RefreshData
        /// requests a running order; unknown commands return null.
        /// </summary>
        public object SubmitQuery(string cmd, object[] args)
        {
            switch (cmd)
            {
                case "GetPluginContextItems":
                    {
                        string[] items = { "GetNewRundownMenuItem", "GetDumpBMMLMenuItem" };
                        return items;
                    }
                case "GetNewRundownMenuItem":
                    {
                        return mNewRundownMenuItem;
                    }
                case "GetDumpBMMLMenuItem":
                    {
                        return mDumpBMMLMenuItem;
                    }

                case "RefreshData":
                    {
                        RequestRunningOrder();
                        return null;
                    }
                default:
                    {
                        return null;
                    }
            }
        }
        #endregion



        #region --Configuration--
        /// <summary>
        /// Reloads the dialog's settings each time it is shown or hidden.
        /// </summary>
        private void OnConfigurationDialogVisibleChanged(object sender, EventArgs e)
        {
            configurationDialog.ReloadSettings();
        }
        #endregion
    }
}
