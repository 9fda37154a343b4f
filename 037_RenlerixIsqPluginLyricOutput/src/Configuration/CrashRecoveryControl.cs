/*
 * Settings page that copies five crash-recovery values between PluginConfiguration.Instance and
 * its controls. LoadFromSettings runs on construction, and SaveToSettings writes them back when
 * called. The checkbox decides whether the numeric fields can be edited.
 */
using System;
using System.Windows.Forms;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Target.Lyric.Elements;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    public partial class CrashRecoveryControl : DialogControl
    {
        public CrashRecoveryControl()
			: base("Crash Recovery")
        {
			InitializeComponent();
			// Must follow InitializeComponent, which creates the controls and wires
			// CheckedChanged. A stored true then fires the handler and enables the panel, while
			// false leaves the panel disabled as the designer set it.
			LoadFromSettings();
        }

        public override void LoadFromSettings()
        {
            mAutoRestartLyric.Checked = PluginConfiguration.Instance.CrashRecovery_AutoRestart;
            // The NumericUpDown Value setter throws ArgumentOutOfRangeException for stored values
            // out of range. Attempts must be 1 up to the default maximum of 100, and the other
            // three 1 to 99999.
            mLyricRestartAttempts.Value = PluginConfiguration.Instance.CrashRecovery_RestartAttempts;
            mLyricRestartDelay.Value = PluginConfiguration.Instance.CrashRecovery_RestartDelay;
            mLyricRestartGraceTime.Value = PluginConfiguration.Instance.CrashRecovery_RestartGraceTime;
            mLyricRestartInterval.Value = PluginConfiguration.Instance.CrashRecovery_RestartInterval;
        }

        public override void SaveToSettings()
        {
            PluginConfiguration.Instance.CrashRecovery_AutoRestart = mAutoRestartLyric.Checked;
            PluginConfiguration.Instance.CrashRecovery_RestartAttempts = (int)mLyricRestartAttempts.Value;
            PluginConfiguration.Instance.CrashRecovery_RestartDelay = (int)mLyricRestartDelay.Value;
            PluginConfiguration.Instance.CrashRecovery_RestartGraceTime = (int)mLyricRestartGraceTime.Value;
            PluginConfiguration.Instance.CrashRecovery_RestartInterval = (int)mLyricRestartInterval.Value;
        }

        private void mAutoRestartLyric_CheckedChanged(object sender, EventArgs e)
        {
            mCrashRecoveryPanel.Enabled = mAutoRestartLyric.Checked;
        }
    }
}
