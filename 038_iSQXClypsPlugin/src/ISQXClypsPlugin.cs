/*
 * Tracks whether the XClyps process is running and responsive, reports this to ISQ as health
 * status, and passes commands to an XClyps target agent. OpenPlugin loads the shared
 * configuration, creates the agent and starts a two-second timer. Other classes update the static
 * running, restart and response-time properties. On each tick the timer works out the unresponsive
 * flag from them and raises HealthStatusChanged when a change is pending. Health state lives in
 * static fields shared by all instances, while the timer and agent belong to each instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Isq.Plugin;


namespace iSQXClypsPlugin
{
    public class ISQXClypsPlugin : IOutputPlugin, IISQPlugin
    {
        /// <summary>
        /// Seconds without a response, while a reply is awaited, before XClyps counts as
        /// unresponsive.
        /// </summary>
        private const int XClypsResponseTimeGapInSeconds = 10;

        /// <summary>
        /// Set when health changes and cleared only when HealthStatusChanged is raised, so a change
        /// stays pending while no handler is attached.
        /// </summary>
        private static bool mHealthUpdateRequired;
        private static bool mXClypsIsRunning;
        private static DateTime mLastXClypsResponseTimestamp;
        private static RestartState mXClypsRestartState;

        private static bool mWaitingForXClypsToReturn;
        private static bool mXClypsIsUnresponsive;

        /// <summary>
        /// Created in OpenPlugin, then disposed and set to null in ClosePlugin.
        /// </summary>
        private System.Timers.Timer mHealthPoller;

        //Global Variables
        public static Config sConfiguration;

        //Implementations
        private XClypsTargetAgent mTargetAgent;

        //Public Properties to Indicate if XClyps is Running
        internal static bool XClypsIsRunning
        {
            get
            {
                return mXClypsIsRunning;
            }
            set
            {
                // A health update is flagged only on an actual change, so writing the same value
                // again raises no event.
                if (mXClypsIsRunning != value)
                {
                    mHealthUpdateRequired = true;
                }
                mXClypsIsRunning = value;
            }
        }

        internal static bool XClypsIsUnresponsive
        {
            get
            {
                return mXClypsIsUnresponsive;
            }
        }

        internal static DateTime LastXClypsResponseTimestamp
        {
            get
            {
                return mLastXClypsResponseTimestamp;
            }
            set
            {
                mLastXClypsResponseTimestamp = value;
            }
        }

        internal static bool WaitingForXClypsToReturn
        {
            get
            {
                return mWaitingForXClypsToReturn;
            }
            set
            {
                mWaitingForXClypsToReturn = value;
            }
        }

        internal static RestartState XClypsRestartState
        {
            get
            {
                return mXClypsRestartState;
            }
            set
            {
                if (mXClypsRestartState != value)
                {
                    mHealthUpdateRequired = true;
                }
                mXClypsRestartState = value;
            }
        }

        public string AssemblyName => "ISQXClypsPlugin.dll";

        public string Description => "Allows ability to interface and communicate with XClyps through ISQ.";

        public string Name => "XClyps Output Plugin";

        public ITargetAgent TargetAgent
        {
            get
            {
                // Before OpenPlugin, every read returns a new NullTargetAgent.
                if (mTargetAgent != null)
                {
                    return mTargetAgent;
                }
                return new NullTargetAgent();
            }
        }

        public string Version => "1.0.0.0";

        public bool OpenPlugin()
        {
            // Forces the first tick to report health even if nothing has changed.
            mHealthUpdateRequired = true;
            mXClypsIsRunning = false;
            mXClypsIsUnresponsive = false;

            // Create Configuration
            if (sConfiguration == null)
            {
                // The configuration object is kept across close and open, and it is reloaded each
                // time.
                sConfiguration = new Config();
            }
            sConfiguration.LoadConfig();

            //targetAgent now represents the only channel controller, will lanuch ISQ\XClyps Interface
            mTargetAgent = new XClypsTargetAgent();

            mHealthPoller = new System.Timers.Timer();
            // Ticks every 2000 ms on a thread-pool thread, not the UI thread.
            mHealthPoller.Interval = 2000;
            mHealthPoller.Elapsed += mHealthPoller_Elapsed;
            mHealthPoller.Start();

            return true;
        }

        //Checks at regular intervals whether XClyps is responsive and reports health changes
        private void mHealthPoller_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Holds true when XClyps counted as responsive at the previous tick; the branches
            // below read it with that meaning.
            bool wasPreviouslyUnresponsive = !mXClypsIsUnresponsive;
            // The gap is cut to whole seconds. A response 11.2 s ago, with a reply awaited, gives
            // 11 > 10 and marks XClyps unresponsive, while 10.9 s gives 10 and does not.
            if (XClypsIsRunning)
            {
                //Unresponsive if Last Response Time > Tolerance
                if ((int)(DateTime.Now - LastXClypsResponseTimestamp).TotalSeconds > XClypsResponseTimeGapInSeconds &&
                    mWaitingForXClypsToReturn)
                {
                    //If previously responsive
                    if (wasPreviouslyUnresponsive)
                    {
                        // Flagged once on the transition; later ticks that are still unresponsive
                        // change nothing.
                        mXClypsIsUnresponsive = true;
                        mHealthUpdateRequired = true;
                    }
                }
                //Resposive if (Last Response Time < Tolerance) and Not Waiting For XClyps to Return
                else if (!wasPreviouslyUnresponsive)
                {
                    // Reached when XClyps was unresponsive and then either answered within the gap
                    // or is no longer awaited, so recovery is reported once.
                    mXClypsIsUnresponsive = false;
                    mHealthUpdateRequired = true;
                }
                else
                {
                    // Already responsive, so nothing changed and no update is flagged.
                    mXClypsIsUnresponsive = false;
                }
            }
            else
            {
                // Unresponsiveness is judged only while XClyps runs; a stopped XClyps is reported
                // as not running instead.
                mXClypsIsUnresponsive = false;
            }

            if (mHealthUpdateRequired && HealthStatusChanged != null)
            {
                // Cleared before the event is raised, so a change flagged during the handlers
                // leads to another event on a later tick.
                mHealthUpdateRequired = false;
                // Reading HealthReport here can also move a successful restart back to Idle.
                HealthStatusChanged(this, HealthReport);
            }
        }

        public bool ClosePlugin()
        {
            if (sConfiguration != null)
            {
                sConfiguration.SaveConfig();
            }
            if (mTargetAgent != null)
            {
                // mTargetAgent stays assigned after closing, so TargetAgent keeps returning the
                // closed agent.
                this.mTargetAgent.ClosePlugin();
            }
            if (mHealthPoller != null)
            {
                mHealthPoller.Stop();
                // Stop does not wait for a tick that is already running, so one may still finish
                // after this point.
                mHealthPoller.Elapsed -= mHealthPoller_Elapsed;
                mHealthPoller.Dispose();
                mHealthPoller = null;
            }
            return true;
        }

        /// <summary>
        /// The Config instance serves as the dialog; it is null until OpenPlugin has run.
        /// </summary>
        public Form ConfigurationDialog => sConfiguration;

       
        public HealthStatus HealthReport
        {
            get
            {
                // Builds a new report on each read with one message, chosen first by restart state
                // and then by responsiveness and running state.
                HealthStatus hs = new HealthStatus(HealthStatus.SystemName.eISQPlugin, Name);
                switch (mXClypsRestartState)
                {
                    //Sets the HealthStatus to reflect the restart process
                    case RestartState.Restarting:
                        hs.AddMessage("XClyps is Restarting...", HealthStatus.HealthState.Warning);
                        break;
                    case RestartState.RestartFailed:
                        hs.AddMessage("XClyps Restart Failed. Try to restart XClyps manually.", HealthStatus.HealthState.Critical);
                        break;
                    case RestartState.RestartSuccessful:
                        hs.AddMessage("XClyps is Running", HealthStatus.HealthState.Normal);
                        // Reading the report has side effects. A successful restart is reported
                        // once, then the state goes back to Idle and XClyps is marked running
                        // through the fields. This bypasses the setters, so no further update is
                        // flagged.
                        mXClypsRestartState = RestartState.Idle;
                        mXClypsIsRunning = true;
                        break;
                    default:
                        // Unresponsive is checked before running, so a running but silent XClyps
                        // gives a warning rather than a critical message.
                        if (mXClypsIsUnresponsive)
                        {
                            hs.AddMessage("XClyps is not responding", HealthStatus.HealthState.Warning);
                        }
                        else if (!XClypsIsRunning)
                        {
                            hs.AddMessage("XClyps is not running", HealthStatus.HealthState.Critical);
                        }
                        else
                        {
                            hs.AddMessage("XClyps is running", HealthStatus.HealthState.Normal);
                        }
                        break;
                }
                return hs;
            }
        }

        public event HealthStatusChangedDelegate HealthStatusChanged;

        /// <summary>
        /// Used to submit commands to the plugin; can be directly from the ine number being worked with 
        /// or through ISQ's Manager
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="args"></param>
        public void SubmitCommand(string cmd, object[] args)
        {
            // Throws if called before OpenPlugin, since the agent is created there.
            this.mTargetAgent.SubmitCommand(cmd, args);
        }

        public object SubmitQuery(string cmd, object[] args)
        {
            // No queries are supported; every call returns null.
            return null;
        }

        //Restart State Enumeration
        internal enum RestartState
        {
            /// <summary>
            /// Idle is the zero value, so the static restart state starts as Idle.
            /// </summary>
            Idle = 0,
            Restarting = 1,
            RestartFailed = 2,
            RestartSuccessful = 3
        }
    }
}
