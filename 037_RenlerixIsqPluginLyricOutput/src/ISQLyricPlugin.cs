/*
 * Hosts the Lyric output plugin. OpenPlugin resets the shared health fields, builds the
 * configuration dialog once per process, loads or creates the effect map file, creates the Lyric
 * target agent and starts a two-second health timer; ClosePlugin stops the timer, saves
 * configuration and closes the agent. Static properties let other code report whether Lyric is
 * running, when it last answered, whether a reply is awaited and how a restart is going; the
 * setters for running and restart state flag a health update only when the value changes. Each
 * timer tick decides whether Lyric has gone unresponsive, and when an update is flagged it raises
 * HealthStatusChanged with a fresh HealthReport. Commands and queries from the host are routed by
 * name to macro execution, macro lookup and the menu item.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using Renlerix;
using Renlerix.Utility;
using Renlerix.Playlist.PlaylistService;

using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Isq.Shared;

using Renlerix.Isq.Plugin.LyricOutput.Configuration;
using Renlerix.Isq.Plugin.LyricOutput.Properties;

using Renlerix.Isq.HealthStatusLib;
using System.Threading;
using System.Timers;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	/// <summary>
	/// This class is the container object for the OutputPlugin
	/// </summary>
    public partial class ISQLyricPlugin : IOutputPlugin, IISQPlugin
	{
		/// <summary>
		/// The only command name SubmitCommand acts on; any other command name is ignored.
		/// </summary>
		private const string ExecuteMacroCommand = "ExecuteMacro";

		/// <summary>
		/// Query names matched in SubmitQuery; an unrecognised name yields null.
		/// </summary>
		private const string GetAvailableMacrosCommand = "GetAvailableMacros";
		private const string GetMacrosEnabledCommand   = "GetMacrosEnabled";
        private const string GetPluginContextItemsCommand = "GetPluginContextItems";
        private const string GetShowUIMenuItemCommand = "GetShowUIMenuItem";

        /// <summary>
        /// Restart progress shown in the health report; RestartSuccessful is reported once and then
        /// returned to Idle by HealthReport.
        /// </summary>
        internal enum RestartState { Idle, Restarting, RestartFailed, RestartSuccessful }; 

        /// <summary>
        /// Seconds of silence allowed while a reply is awaited. Elapsed time is truncated to whole
        /// seconds before comparing, so 50.9 seconds becomes 50 and does not yet exceed it.
        /// </summary>
        private const int LyricResponseTimeGapInSeconds = 50;

        /// <summary>
        /// Static, so the dialog and its event handlers survive ClosePlugin and are created only
        /// once per process.
        /// </summary>
        private static Configuration.Dialog sConfigurationDialog = null;

        /// <summary>
        /// Set whenever the reported health may have changed; the next timer tick clears it after
        /// raising HealthStatusChanged, or leaves it set while no handler is attached.
        /// </summary>
        private static bool mHealthUpdateRequired = false;
        private static bool mLyricIsRunning = false;
        /// <summary>
        /// Compared with DateTime.Now on each tick, but only while mWaitingForLyricToReturn is
        /// true.
        /// </summary>
        private static DateTime mLastLyricResponseTimestamp;
        private static RestartState mLyricRestartState = RestartState.Idle;
        private static bool mWaitingForLyricToReturn = false;

        /// <summary>
        /// Written by the timer tick and OpenPlugin and read by HealthReport.
        /// </summary>
        private static bool mLyricIsUnresponsive = false;

        private LyricTargetAgent mTargetAgent;
        private System.Timers.Timer mHealthPoller;
        private System.Windows.Forms.ToolStripMenuItem mShowLyricUIQuickButton;

        /// <summary>
        /// Changing the value flags a health update; assigning the same value again does not.
        /// </summary>
        internal static bool LyricIsRunning
        {
            get { return mLyricIsRunning; }
            
            set
            {
                if (mLyricIsRunning != value)
                {
                    mHealthUpdateRequired = true;
                }

                mLyricIsRunning = value;
            }
        }

        internal static DateTime LastLyricResponseTimestamp
        {
            get { return mLastLyricResponseTimestamp; }
            set { mLastLyricResponseTimestamp = value; }
        }

        internal static bool WaitingForLyricToReturn
        {
            get { return mWaitingForLyricToReturn; }
            set { mWaitingForLyricToReturn = value; }
        }

        /// <summary>
        /// Same change-only rule as LyricIsRunning.
        /// </summary>
        internal static RestartState LyricRestartState
        {
            get { return mLyricRestartState; }
            set
            {
                if (mLyricRestartState != value)
                {
                    mHealthUpdateRequired = true;
                }

                mLyricRestartState = value;
            }
        }
        
        /// <summary>
        /// Stays at its previous value, null at first, if loading the effect map throws, since that
        /// error is only traced.
        /// </summary>
        public static EffectMapXML sEffectMap = null;

		#region Properties
		/// <summary>
		/// Gets the name of the assembly
		/// </summary>
		public string AssemblyName
		{
			get { return "ISQLyricPlugin.dll"; }
		}

		/// <summary>
		/// Gets the Description of the plugin
		/// </summary>
		public string Description
		{
			get { return "Allows ability to interface and communicate with Lyric through ISQ."; }
		}

		/// <summary>
		/// Gets the Name of the plugin
		/// </summary>
		public string Name
		{
			get { return "Lyric Output Plugin"; }
		}

		/// <summary>
		/// Gets the Name of the target agent
		/// </summary>
		public ITargetAgent TargetAgent
		{
			get { return mTargetAgent; }
		}

		/// <summary>
		/// Gets the Version of the plugin
		/// </summary>
		public string Version
		{
			get { return Application.ProductVersion; }
		}
		#endregion

		/// <summary>
        /// This opens the plugin and the Lyric Remote Application, assiging all of the chanels and 
		/// servers.
		/// </summary>
        /// <returns>Whether or not plugin was Opened succesfully</returns>
		public bool OpenPlugin()
		{
			// Any exception during setup makes OpenPlugin return false; an effect map failure is
			// caught separately and does not.
			try
			{
                // Forces the first timer tick to publish a report even though no state has changed
                // yet.
                mHealthUpdateRequired = true;
                mLyricIsRunning = false;
                mLyricIsUnresponsive = false;
                // Starting the timestamp now gives Lyric a full 50-second window before it can be
                // judged unresponsive.
                mLastLyricResponseTimestamp = DateTime.Now;
                mLyricRestartState = RestartState.Idle;
                mWaitingForLyricToReturn = false;
                
				// Initialize Configuration Dialog
                // This is where we create the user interface dialog
				if (sConfigurationDialog == null)
				{
					// Handlers are attached only when the dialog is first created, so reopening
					// the plugin does not subscribe them twice.
					sConfigurationDialog = new Configuration.Dialog();
                    sConfigurationDialog.VisibleChanged += new EventHandler(ConfigurationDialog_VisibleChanged);
                    sConfigurationDialog.General_ShowLyricUI_Click += new EventHandler(ConfigurationDialog_General_ShowLyricUI_Click);
				}

                try
                {
                    if ( File.Exists( ConfigEffectMaps.EffectMapDefaultFile ) )
                    {
                        // Load EffectMap
                        sEffectMap = EffectMapXML.Load( ConfigEffectMaps.EffectMapDefaultFile );
                    }
                    else
                    {
                        // Create the default Effect Map and save it to disk
                        sEffectMap = EffectMapXML.CreateDefaultEffectMapXML();
                        // A missing map file is replaced by the default map, which is written to
                        // the same path so later opens load it. If the save throws, sEffectMap
                        // already holds the default map.
                        sEffectMap.Save( ConfigEffectMaps.EffectMapDefaultFile );
                    }
                }
                catch ( Exception e )
                {
                    System.Diagnostics.Trace.WriteLine( "Could not load Effect Map because: " + e.Message );
                }
                
                // set the show Lyric Quick Button settings
                mShowLyricUIQuickButton = new System.Windows.Forms.ToolStripMenuItem("Show Lyric Interface", Resources.LyricMiniIcon.ToBitmap());
                // Same handler as the dialog button: switches Lyric to advanced mode and enables
                // the modal suppressor.
                mShowLyricUIQuickButton.Click += new EventHandler(ConfigurationDialog_General_ShowLyricUI_Click);

				// Initializes Interface mTargetAgent to call the plugin application
				mTargetAgent = new LyricTargetAgent();

                // Set up the new timer object
                mHealthPoller = new System.Timers.Timer();
                // Ticks every 2000 ms; System.Timers.Timer raises Elapsed on a thread-pool thread,
                // so the handler runs off the UI thread.
                mHealthPoller.Interval = 2000;
                mHealthPoller.Elapsed += new ElapsedEventHandler(mHealthPoller_Elapsed);

                // Start the health poller
                mHealthPoller.Start();
			}
			catch (Exception)
			{
                // return false
                return false;
			}
            // return true
			return true;
		}

        #region Plugin Health Poll
        private void mHealthPoller_Elapsed(object sender, EventArgs e)
        {
            // Previous tick's state, so only a transition between responsive and unresponsive
            // flags a health update.
            bool lyricWasRespondingLastTick = !mLyricIsUnresponsive;

            // Check for LyricUnresponsive Health Status

            if( mLyricIsRunning )
            {
                // Unresponsive only while a reply is awaited and more than 50 whole seconds have
                // passed; for example 51.2 seconds since the last response truncates to 51 and
                // trips it.
                if ((int)(DateTime.Now - mLastLyricResponseTimestamp).TotalSeconds > LyricResponseTimeGapInSeconds 
                    && mWaitingForLyricToReturn)
                {
                    if ( lyricWasRespondingLastTick )
                    {
                        mLyricIsUnresponsive = true;
                        mHealthUpdateRequired = true;
                    }
                }
                else
                {
                    // Recovery flags an update only on the tick that clears the unresponsive
                    // state.
                    if ( !lyricWasRespondingLastTick )
                    {
                        mLyricIsUnresponsive = false;
                        mHealthUpdateRequired = true;
                    }
                }
            }
            else
            {
                // Cleared without flagging an update here; a change made through the
                // LyricIsRunning setter flags one itself.
                mLyricIsUnresponsive = false;
            }

            // With no subscribers the flag stays set, so the first subscriber receives a report on
            // the next tick.
            if ( mHealthUpdateRequired && HealthStatusChanged != null)
            {
                mHealthUpdateRequired = false;

                // Reading HealthReport can also reset a RestartSuccessful state to Idle.
                HealthStatusChanged(this, this.HealthReport);
            }
        }
        #endregion

		/// <summary>
		/// Closes the plugin and the Lyric Remote Application
		/// </summary>
        /// <returns>Whether or not plugin was Closed succesfully</returns>
		public bool ClosePlugin()
		{
            // Removing a newly created delegate works because delegate equality compares target
            // and method.
            mShowLyricUIQuickButton.Click -= new EventHandler(ConfigurationDialog_General_ShowLyricUI_Click);

            if (mHealthPoller != null)
            {
                // Stopped and unsubscribed before disposal so no further ticks reach this
                // instance.
                mHealthPoller.Stop();
                mHealthPoller.Elapsed -= new ElapsedEventHandler(mHealthPoller_Elapsed);
                mHealthPoller.Dispose();
                mHealthPoller = null;
            }

            if (sConfigurationDialog != null)
            {
                // Configuration is saved only when the dialog exists, which is whenever OpenPlugin
                // got past creating it.
                Configuration.PluginConfiguration.Instance.Save();
            }

			if (mTargetAgent != null)
			{
				// Shuts down the transport queue, if one exists, and disconnects from Lyric.
				mTargetAgent.ClosePlugin();

				return true;
			}
			// ClosePlugin reports success on every path that does not throw.
			return true;
		}

		/// <summary>
		/// Gets the Configuration dialog.
		/// </summary>
		public Form ConfigurationDialog
		{
			get { return sConfigurationDialog; }
		}

		/// <summary>
        /// Used to Execute Macros for the LyricOutputPlugin
        /// </summary>
        /// <param name="macro">Macro to run</param>
        /// <param name="channel">Channel</param>
        public void ExecuteMacro( Macro macro, int channel )
        {
            // The agent converts the one-based channel to a zero-based index before queuing
            // ExecuteMacro.
            mTargetAgent.ExecuteMacro( macro, channel );
		}

		/// <summary>
		/// Function to submit a command to the plugin
		/// </summary>
		/// <param name="cmd">The command</param>
		/// <param name="args">The parameters.</param>
		public void SubmitCommand(string cmd, object[] args)
		{
            switch ( cmd )
            {
                case ExecuteMacroCommand:
                    {
                        // Expects args[0] to be the Macro and args[1] the channel as a boxed int;
                        // the int cast throws InvalidCastException for any other type, and that
                        // exception is not caught here.
                        ExecuteMacro( ( args[0] as Macro ), ( int ) args[1] );
                        break;
                    }
            }
		}

		/// <summary>
		/// Function to submit a query to the plugin
		/// </summary>
		/// <param name="cmd">The command</param>
		/// <param name="args">The parameters</param>
        /// <returns>The result of the query</returns>
		public object SubmitQuery(string cmd, object[] args)
		{
			switch (cmd)
			{
                case GetAvailableMacrosCommand:
                    {
                        return GetAvailableMacros();
                    }
                case GetMacrosEnabledCommand:
                    {
                        return GetMacrosEnabled();
                    }
                case GetPluginContextItemsCommand:
                    {
                        // Advertises the single context item name, which the host can then fetch
                        // with the GetShowUIMenuItem query.
                        string[] returnString = { GetShowUIMenuItemCommand };
                        return returnString;
                    }
                case GetShowUIMenuItemCommand:
                    {
                        // Returns the menu item built in OpenPlugin, the same instance on every
                        // call until the plugin is reopened.
                        return mShowLyricUIQuickButton;
                    }
				default:
                    {
                        return null;
                    }
            }
		}

        /// <summary>
        /// Adds exactly one message, chosen by priority: restart state first, then unresponsive,
        /// then not running, otherwise running. For example, Restarting yields a Caution message
        /// even while Lyric is flagged unresponsive.
        /// </summary>
        public HealthStatus HealthReport
        {
            get 
            {
                HealthStatus returnStatus = new HealthStatus(HealthStatus.SystemName.LyricPlugin, this.Name);

                if ( mLyricRestartState != RestartState.Idle )
                {
                    switch ( mLyricRestartState )
                    {
                        case RestartState.Restarting:
                            {
                                returnStatus.AddMessage("Lyric is Restarting...", HealthStatus.HealthState.Caution);
                                break;
                            }
                        case RestartState.RestartFailed:
                            {
                                returnStatus.AddMessage("Lyric Restart Failed. Restart iSQ Service", HealthStatus.HealthState.Critical);
                                break;
                            }
                        case RestartState.RestartSuccessful:
                            {
                                returnStatus.AddMessage("Lyric is Running", HealthStatus.HealthState.Normal);
                                // Getter side effect: a successful restart is reported once, and
                                // later reports fall through to the normal checks.
                                mLyricRestartState = RestartState.Idle;

                                break;
                            }
                    }
                }
                else if (mLyricIsUnresponsive)
                {
                    returnStatus.AddMessage("Lyric is not responding", HealthStatus.HealthState.Caution);
                }
                else if (!mLyricIsRunning)
                {
                    returnStatus.AddMessage("Lyric is not running", HealthStatus.HealthState.Critical);
                }
                else
                {
                    returnStatus.AddMessage("Lyric is Running", HealthStatus.HealthState.Normal);
                }
                return returnStatus; 
            }
        }

        /// <summary>
        /// Raised from the health timer's thread-pool thread with a freshly built HealthReport.
        /// </summary>
        public event HealthStatusChangedDelegate HealthStatusChanged;
	}
}
