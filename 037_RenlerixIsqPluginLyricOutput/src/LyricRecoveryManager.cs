/*
 * Watches for a process named Lyric by scanning the process list on a one-shot timer, and when
 * enabled tries to bring it back after it disappears. Each tick checks liveness and then re-arms
 * the timer itself. In Active mode, a drop from alive to gone raises LyricProcessUnavailable;
 * then, for up to the configured number of attempts, it shows a RestartLyricDialog, raises
 * RestartLyricRequest and waits the grace time. Results are published through static
 * ISQLyricPlugin fields.
 */
using System;
using System.Timers;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    public class LyricRecoveryManager
    {
        #region Private Fields

        private LyricInformationDelegate mRestartRequestListeners;
        private LyricInformationDelegate mLyricUnavailableListeners;
        private System.Timers.Timer mPollTimer;
        private double mPollInterval;
        /// <summary>
        /// True only while the restart loop in DoActiveMode runs.
        /// </summary>
        private bool mBusy;
        /// <summary>
        /// Last liveness seen; recovery starts only on a change from true to false. It starts
        /// false, so when enabled a crash is noticed only after something, such as the
        /// LyricWasAlive setter, has set it true.
        /// </summary>
        private bool mLyricWasAlive;
        private bool mEnabled;

        private RecoveryMode mMode;
        private int mAttempts;
        private int mGraceTime;

        #endregion

        #region Delegates

        public delegate void LyricInformationDelegate(object sender);
        
        #endregion

        #region Events

        //re-start request

        public event LyricRecoveryManager.LyricInformationDelegate RestartLyricRequest
        {
            // Subscription is locked on this instance so that concurrent add and remove calls do
            // not lose handlers.
            add
            {
                lock (this)
                    this.mRestartRequestListeners += value;
            }
            remove
            {
                lock (this)
                    this.mRestartRequestListeners -= value;
            }
        }

        //lyric is unavailable

        public event LyricInformationDelegate LyricProcessUnavailable
        {
            add
            {
                lock (this)
                    this.mLyricUnavailableListeners += value;
            }
            remove
            {
                lock (this)
                    this.mLyricUnavailableListeners -= value;
            }
        }

        #endregion
        #region Types
        public enum RecoveryMode
        {
            Active,
            Passive
        }
        #endregion

        #region Constructor
        public LyricRecoveryManager(bool enabled, int attempts, int graceTime, double pollInterval)
        {
            mEnabled = enabled;
            mAttempts = attempts;
            mPollInterval = pollInterval;
            mBusy = false;
            mLyricWasAlive = false;


            mGraceTime = graceTime;

            this.mMode = RecoveryMode.Active;

            mPollTimer = new System.Timers.Timer(mPollInterval);
            mPollTimer.Enabled = true;
            // With AutoReset false, Elapsed fires once per Start, so every path through the
            // handler must call Start again or polling stops. Elapsed runs on a thread-pool
            // thread.
            mPollTimer.AutoReset = false;
            mPollTimer.Elapsed += new ElapsedEventHandler(mPollTimer_Elapsed);
            mPollTimer.Start();

            ISQLyricPlugin.LyricIsRunning = IsLyricAlive();
            ISQLyricPlugin.LastLyricResponseTimestamp = DateTime.Now;

        }
        #endregion

        //poll elapsed

        private void mPollTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!mEnabled)
            {
                // With recovery disabled, the tick only tracks liveness changes and re-arms the
                // timer. For example, a change from alive to gone sets LyricIsRunning to false.
                if (IsLyricAlive() != mLyricWasAlive)
                {
                    mLyricWasAlive = IsLyricAlive();
                    ISQLyricPlugin.LyricIsRunning = mLyricWasAlive;
                }
                mPollTimer.Start();
                return;
            }

			switch (mMode)
			{
				case RecoveryMode.Active:
					this.DoActiveMode();
					break;

				case RecoveryMode.Passive:
					mPollTimer.Start();
					break;
			}
        }

        private void DoPassiveMode()
        {
            if (this.IsLyricAlive())
            {
                this.mLyricWasAlive = true;
                this.mMode = RecoveryMode.Active;
            }

            mPollTimer.Start();
        }

        private void DoActiveMode()
        {
            // Only the alive-to-gone transition triggers recovery. A process that stays down or
            // stays up just re-arms the timer.
            if (this.IsLyricAlive() == false && mLyricWasAlive == true)
            {
                //turn off playlist activity logging
                if (this.mLyricUnavailableListeners != null)
                    this.mLyricUnavailableListeners(this);

                mLyricWasAlive = false;

                //try to bring lyric back
                for (int i = 0; i < this.mAttempts; i++)
                {
                    // Checked before every attempt, including the first, so a process that came
                    // back on its own ends the loop without a dialog.
                    if (this.IsLyricAlive())
                    {
                        this.mLyricWasAlive = true;
                        break;
                    }

                    this.mBusy = true;
                    ISQLyricPlugin.LyricRestartState = ISQLyricPlugin.RestartState.Restarting;

                    // The dialog gets the one-based attempt number (1, 2, 3 for three attempts)
                    // and the restart-delay setting. ShowDialog blocks this timer thread until the
                    // dialog closes.
                    RestartLyricDialog dialog = new RestartLyricDialog(i + 1, PluginConfiguration.Instance.CrashRecovery_RestartDelay);
                    dialog.ShowDialog();

                    //has dialog been forced to shut down?
                    if (dialog.RestartLyricResult == true)
                    {
                        if (this.mRestartRequestListeners != null)
                            this.mRestartRequestListeners(this);

                        //delay to allow lyric to start
                        Thread.Sleep(this.mGraceTime);
                        dialog.Dispose();

                        // Success is recorded once the sleep of mGraceTime milliseconds ends. The
                        // next iteration's check, or the check after the loop, decides whether
                        // Lyric is back.
                        ISQLyricPlugin.LyricRestartState = ISQLyricPlugin.RestartState.RestartSuccessful;
                    }
                    // cancel dialog
                    else
                    {
                        MessageBox.Show("Lyric will no longer auto-restart. You must\nrestart iSQ Service in order to reconnect to Lyric.", "iSQ Lyric Plugin",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        
                        this.mBusy = false;
                        // After a cancel the mode stays Passive, because the tick handler's
                        // Passive case only re-arms the timer.
                        this.mMode = RecoveryMode.Passive;
                        ISQLyricPlugin.LyricRestartState = ISQLyricPlugin.RestartState.RestartFailed;
                        mPollTimer.Start();
                        return;
                    }
                }

                // Reached after all attempts, or after an early break once Lyric was found alive.
                // The error is shown only if the process is still missing.
                if (this.IsLyricAlive() == false)
                {
                    ISQLyricPlugin.LyricRestartState = ISQLyricPlugin.RestartState.RestartFailed;
                    MessageBox.Show("The iSQ Lyric Plugin could not restart Lyric; there may be recurring crashing\nor another application is preventing the restart.\nPlease check for any obstructions that may be stopping Lyric from restarting.", "iSQ Lyric Plugin",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                this.mBusy = false;
            }

            mPollTimer.Start();
        }
        #region IsLyricAlive
        public bool IsLyricAlive()
        {
            // ProcessName carries no .exe extension, and the match is exact and case-sensitive.
            return IsProcessPresent("Lyric");
        }

        private bool IsProcessPresent(string procName)
        {
            Process[] proccess = Process.GetProcesses();
            foreach (Process item in proccess)
            {
                if (item.ProcessName.Equals(procName))
                    return true;
            }
            return false;
        }
        #endregion
        
        #region LyricWasAlive

        public bool LyricWasAlive
        {
            get { return mLyricWasAlive; }
            set 
            { 
                mLyricWasAlive = value;
                // While a recovery run is busy the timer is left alone, since DoActiveMode re-arms
                // it when the run finishes.
                if (this.mBusy == false)
                    mPollTimer.Start();
            }
        }

        #endregion
    }
}
