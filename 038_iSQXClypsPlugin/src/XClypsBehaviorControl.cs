/*
 * A per-channel settings panel for XClyps playout: a pause-on-first-frame option with two pause
 * modes, plus a legacy auto-cue option, stored under a plugin key in a settings file. The
 * constructor builds the controls, loads stored values, then syncs which pause controls are
 * enabled. SaveConfig writes the values back, and both load and save swallow every exception.
 */
using System;
using System.Windows.Forms;
using Star.SettingsXpress;

namespace iSQXClypsPlugin
{
    public partial class XClypsBehaviorControl : UserControl
    {
        public string GroupBoxText { get { return groupBox1.Text; } set { groupBox1.Text = value; } }
        public bool PauseEnabled { get { return cbEnablePause.Checked; } set { cbEnablePause.Checked = value; } }
        public bool PauseAll { get { return rbPauseAll.Checked; } set { rbPauseAll.Checked = value; } }
        public bool CueLoadedItems { get { return cbCueLoadedItems.Checked; } set { cbCueLoadedItems.Checked = value; } }

        public readonly string sConfigFilePath = Application.StartupPath + "\\Plugins\\iSQXClypsPlugin.cfg";
        public readonly string sPluginKeyName = "XClypsOutputPlugin";
        public XClypsBehaviorControl()
        {
            InitializeComponent();
            LoadConfig();
            // Called directly because CheckedChanged only fires when the loaded value differs from
            // the current one, so the radio buttons' enabled state would otherwise stay out of
            // step.
            cbEnablePause_CheckedChanged(this, new EventArgs());
        }

        public void SaveConfig()
        {
            try
            {
                SettingsFile.Create(sConfigFilePath);
                SettingsKey root = SettingsFile.Settings.CreateSubKey(sPluginKeyName);
                // The subkey is the caption with spaces removed, so "XClyps Playout Behavior"
                // becomes "XClypsPlayoutBehavior". Changing GroupBoxText selects a different
                // subkey.
                SettingsKey channelKey = root.CreateSubKey(GroupBoxText.Replace(" ", String.Empty));
                channelKey.StoreSetting("EnablePause", cbEnablePause.Checked);
                channelKey.StoreSetting("PauseAll", rbPauseAll.Checked);
                channelKey.StoreSetting("CueLoadedItem", cbCueLoadedItems.Checked);
                SettingsFile.Update();
            }
            catch (Exception)
            {
            }
        }

        public void LoadConfig()
        {
            try
            {
                SettingsFile.Create(sConfigFilePath); 
                SettingsKey root = SettingsFile.Settings.CreateSubKey(sPluginKeyName);
                SettingsKey channelKey = root.CreateSubKey(GroupBoxText.Replace(" ", String.Empty));
                // Missing settings default to pause enabled, pause by attribute, and legacy mode
                // off.
                cbEnablePause.Checked = channelKey.GetSetting<bool>("EnablePause", true);
                bool pauseAll = channelKey.GetSetting<bool>("PauseAll", false);
                rbPauseAll.Checked = pauseAll;
                // Setting both radio buttons explicitly leaves exactly one checked.
                rbPauseByAttribute.Checked = !pauseAll;
                cbCueLoadedItems.Checked = channelKey.GetSetting<bool>("CueLoadedItem", false);
            }
            catch (Exception)
            {
            }
        }


        private void cbEnablePause_CheckedChanged(object sender, EventArgs e)
        {
            rbPauseByAttribute.Enabled = cbEnablePause.Checked;
            rbPauseAll.Enabled = cbEnablePause.Checked;
        }

        private void cbCueLoadedItems_CheckedChanged(object sender, EventArgs e)
        {
            // Legacy mode excludes pausing. Unchecking legacy mode re-enables the pause box but
            // does not recheck it.
            cbEnablePause.Enabled = !cbCueLoadedItems.Checked;
            if (cbCueLoadedItems.Checked)
            {
                cbEnablePause.Checked = false;
            }
        }
    }
}
