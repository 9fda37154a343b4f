/*
 * Watches for a process named XClyps on a one-shot timer that the tick handler restarts, and
 * reports changes through two events. Passive mode reports a disappearance with
 * XClypsProcessUnavailable. When the process appears, it waits the grace time, raises
 * ReconnectToXClypsRequest and switches to Active. Active mode reacts to a disappearance by asking
 * the user, through RestartXClypsDialog, up to mAttempts times whether to start the executable
 * again. mXClypsWasAlive holds the last seen state that decides whether a change is reported, and
 * the static fields on ISQXClypsPlugin carry that state to the rest of the plugin.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;
using Renlerix.Logging.ITechLogger;

namespace iSQXClypsPlugin
{
    public class XClypsRecoveryManager
    {
        protected const string SolsavelRegistryKey = @"Software\Renlerix\Solsavel";
        protected const string ApplicationPathKey = @"ApplicationPath";
        
        #region Application Path
        /// <summary>
        /// Used only when neither the configuration nor the registry supplies a path.
        /// </summary>
        private string mXClypsPath = @"C:\Program Files\Renlerix\XClyps\";

        #endregion

        #region Members
        private System.Timers.Timer mPollTimer;
        private double mPollInterval;
        /// <summary>
        /// Last known running state; a change is reported only when a fresh check differs from it.
        /// </summary>
        private bool mXClypsWasAlive;
        private bool mEnabled;
        private RecoveryMode mMode;
        private int mAttempts;
        private int mGraceTime;
        private Logger mLogger;
        #endregion

        #region Public Properties
        //flag that signifies that this service restarted XClyps, to allow proper shutdown handling.
        public static bool XClypsStartedByService;
        #endregion

        #region Constructor
        /// <summary>
        /// graceTime and pollInterval are given in seconds and stored as milliseconds, so a
        /// pollInterval of 5 gives a 5000 ms timer. The path comes from the configuration if set;
        /// otherwise it is the directory of the registry's ApplicationPath value with XClyps.exe
        /// appended. AutoReset is false, so the timer fires once per Start and each handler path
        /// must call Start again.
        /// </summary>
        public XClypsRecoveryManager(bool enabled, int retryAttempts, int graceTime, int pollInterval)
        {
            this.mLogger = new Logger( "ISQXClypsPlugin", "XClypsRecoveryManager" );

            string s = ISQXClypsPlugin.sConfiguration.XClypsAppPath;
            if (!String.IsNullOrEmpty(s))
            {
                mXClypsPath = s;
            }
            else
            {
                // get the xclyps path from the registry and set
                RegistryKey resKey = Registry.LocalMachine.OpenSubKey(SolsavelRegistryKey);
                if (null != resKey)
                {
                    Object regV =  resKey.GetValue(ApplicationPathKey);
                    if (null != regV)
                    {
                        mXClypsPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName( regV.ToString() ), @"XClyps.exe");
                    }
                }
            }

            mLogger.LogInfo("Application path for XClyps recovery set to: " + mXClypsPath);

            this.mEnabled = enabled;
            mAttempts = retryAttempts;
            mGraceTime = graceTime * 1000; // convert to milliseconds
            mXClypsWasAlive = false;
            mPollInterval = pollInterval * 1000; //convert to milliseconds from seconds
            mPollTimer = new System.Timers.Timer(mPollInterval);
            mPollTimer.Enabled = true;
            mPollTimer.AutoReset = false;

            mPollTimer.Elapsed += new System.Timers.ElapsedEventHandler(mPollTimer_Elapsed);
            mPollTimer.Start();

            // Seeding mXClypsWasAlive with the current state means the first tick reports nothing
            // unless the state changes after construction.
            ISQXClypsPlugin.XClypsIsRunning = IsXClypsAlive();
            //if XClyps is not running ahead of time, don't throw any events at the platform
            mXClypsWasAlive = ISQXClypsPlugin.XClypsIsRunning;
            
            mMode = RecoveryMode.Passive;
        }
        #endregion

        /// <summary>
        /// Clearing mEnabled and stopping the timer ends further recovery. XClyps is closed only if
        /// the configuration asks for it and this service started it, and it gets 5000 ms to exit
        /// before it is killed.
        /// </summary>
        public void Shutdown()
        {
            mEnabled = false;
            mPollTimer.Stop();
            if (ISQXClypsPlugin.sConfiguration.CloseXClypsOnShutdown
                && XClypsStartedByService)
            {
                CloseSpecifiedApplication("XClyps", 5000, true);
            }
        }

        #region Private Methods
        /// <summary>
        /// Applies to every process with that name: it asks the main window to close, waits up to
        /// timeout milliseconds, and kills the process if it is still running and killOnHang is
        /// set. Any exception ends the loop and is logged.
        /// </summary>
        private void CloseSpecifiedApplication(string programName, int timeout, bool killOnHang)
        {
            try
            {
                Process[] process = Process.GetProcessesByName(programName);
                foreach (System.Diagnostics.Process p in process)
                {
                    mLogger.LogInfo("Shutting down XClyps.");
                    p.CloseMainWindow();
                    p.WaitForExit(timeout);
                    if (!p.HasExited)
                    {
                        if (killOnHang)
                        {
                            mLogger.LogInfo("XClyps is not responding, killing the XClyps process.");
                            p.Kill();
                        }
                    }
                    mLogger.LogInfo("XClyps shutdown successfully.");
                    p.Close();
                }
            }
            catch(Exception exp)
            {
                this.mLogger.LogException( exp );
            }
        }
        #endregion

        #region Events
        public event XClypsInformationDelegate ReconnectToXClypsRequest;
        public event XClypsInformationDelegate XClypsProcessUnavailable;
        #endregion

        #region Delegates
        public delegate void XClypsInformationDelegate(object sender);
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on a timer thread. When recovery is disabled, the handler only syncs the running
        /// state and restarts the timer itself; otherwise the mode method restarts it.
        /// </summary>
        private void mPollTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!mEnabled)
            {
                //Determine if there is any inconsistency in the XClyps running status. If so update ISQXClypsPlugin and
                //dispatch event as needed
                if (IsXClypsAlive() != this.mXClypsWasAlive)
                {
                    ChangeRunningXClypsState();
                }
                mPollTimer.Start();
                return;
            }
            switch ( mMode )
            {
                case RecoveryMode.Active:
                    DoActiveMode(); 
                    break;
                case RecoveryMode.Passive:
                    DoPassiveMode();
                    break;
            }
        }

        /// <summary>
        /// Checks the process again rather than reusing the caller's result. The grace sleep runs
        /// on the timer thread, and because the caller restarts the one-shot timer only after this
        /// returns, the next poll is delayed by it.
        /// </summary>
        private void ChangeRunningXClypsState()
        {
            mXClypsWasAlive = IsXClypsAlive();
            ISQXClypsPlugin.XClypsIsRunning = mXClypsWasAlive; //update static value
            if (ISQXClypsPlugin.XClypsIsRunning == false)
            {
                XClypsProcessUnavailable(this);
            }
            else if (ISQXClypsPlugin.XClypsIsRunning == true)
            {
                //wait for grace period before initiating a restart by TCPInvestigator
                System.Threading.Thread.Sleep(mGraceTime);
                this.ReconnectToXClypsRequest(this);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Example: if XClyps was not running and now is, the restart state becomes
        /// RestartSuccessful, the thread sleeps mGraceTime, the reconnect event fires and the mode
        /// becomes Active. If it is running and was already known to run, only the mode switch
        /// happens. A disappearance is reported once, because mXClypsWasAlive is cleared at the
        /// same time.
        /// </summary>
        private void DoPassiveMode()
        {
            if ( IsXClypsAlive() == true )
            {
                if (mXClypsWasAlive == false)
                {
                    mXClypsWasAlive = true;
                    ISQXClypsPlugin.XClypsRestartState = ISQXClypsPlugin.RestartState.RestartSuccessful;
                    //wait grace period before initiate a restart by TCPInvestigator
                    System.Threading.Thread.Sleep(mGraceTime);
                    this.ReconnectToXClypsRequest(this); 
                }
                mMode = RecoveryMode.Active;
            }
            else
            {
                if (mXClypsWasAlive)
                {
                    mXClypsWasAlive = false;
                    ISQXClypsPlugin.XClypsIsRunning = mXClypsWasAlive;
                    XClypsProcessUnavailable(this);
                }
            }

            mPollTimer.Start();
        }

        /// <summary>
        /// Acts only on a change from running to gone. Accepting the dialog starts the executable
        /// from its own directory, sleeps the grace time, and raises the reconnect event if the
        /// process is found and XClypsProcessUnavailable has subscribers. Declining shows a notice,
        /// falls back to Passive and ends the loop.
        /// </summary>
        public void DoActiveMode()
        {
            if ( (IsXClypsAlive() == false) && (mXClypsWasAlive == true) )
            {
                // we will try to restart it X times before giving up
                /// dispose of the dialog correctly so that we do not get unexpected errors down the road.
                for (int i = 0; i < this.mAttempts; i++)
                {
                    // With mAttempts 3, each of the three passes may start XClyps, and this check
                    // ends the loop once it runs. mXClypsWasAlive stays true throughout, so if all
                    // passes finish without XClyps running, the next tick begins the loop again.
                    // An mAttempts of 0 or less skips the loop.
                    if (IsXClypsAlive() == true)
                    {
                        /// restart sucesssful
                        mXClypsWasAlive = true;
                        break;
                    }
                    ISQXClypsPlugin.XClypsRestartState = ISQXClypsPlugin.RestartState.Restarting;
                    RestartXClypsDialog dialog = new RestartXClypsDialog(i + 1, ISQXClypsPlugin.sConfiguration.RestartDelay);
                    dialog.ShowDialog();
                    
                    if (dialog.RestartXClypsResult == true)
                    {
                        mLogger.LogInfo("Attempting to restart XClyps.");
                        try
                        {
                            ProcessStartInfo psi = new ProcessStartInfo(this.mXClypsPath);
                            psi.WorkingDirectory = System.IO.Path.GetDirectoryName(this.mXClypsPath);
                            Process.Start(psi);
                            XClypsStartedByService = true;
                        }
                        catch (Exception exp)
                        {
                            this.mLogger.LogException( exp );
                        }
                        /// wait the grace time
                        System.Threading.Thread.Sleep(mGraceTime);
                        dialog.Dispose();
                        //one more check... 
                        //if we got out of the sleep() loop and XClyps is running, we need to fire an event.
                        if (IsXClypsAlive() && this.XClypsProcessUnavailable != null)
                        {
                            this.ReconnectToXClypsRequest(this);
                            ISQXClypsPlugin.XClypsRestartState = ISQXClypsPlugin.RestartState.RestartSuccessful;
                        }
                        
                    }
                    else
                    { 
                        MessageBox.Show("XClyps will no longer auto-restart. You must\n"
                            +"restart XClyps manually to reconnect to XClyps.",
                            "iSQ XClyps Plugin", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        mMode = RecoveryMode.Passive;
                        ISQXClypsPlugin.XClypsRestartState = ISQXClypsPlugin.RestartState.RestartFailed;
                        mPollTimer.Start(); //start the timer again in this process
                        return;
                    }
                }
            }
            mPollTimer.Start(); //start the timer again in this process
        }

        public bool IsXClypsAlive()
        {
            return IsProcessPresent("XClyps");
        }

        /// <summary>
        /// Compares Process.ProcessName, which carries no .exe extension, to the exact
        /// case-sensitive name and stops at the first match.
        /// </summary>
        private bool IsProcessPresent(string procName)
        {
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Equals(procName))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The setter lets other code change the baseline that decides whether the next poll
        /// reports a change.
        /// </summary>
        public bool XClypsWasAlive
        {
            get { return this.mXClypsWasAlive; }
            set{ this.mXClypsWasAlive = value;}
        }

        public enum RecoveryMode { Active, Passive };
        #endregion
    }
}
