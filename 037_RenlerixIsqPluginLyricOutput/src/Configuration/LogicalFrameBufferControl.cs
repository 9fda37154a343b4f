/*
 * Builds three check boxes stacked in the page body and loads them from the stored options at
 * construction. SaveToSettings writes each one back to its matching property.
 */
using System;
using System.Windows.Forms;

using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    /// <summary>
    /// Debug settings page for the logical frame buffers; the values are copied to and from
    /// PluginConfiguration.Instance.
    /// </summary>
    public class LogicalFrameBufferControl : DialogControl
    {
        private CheckBox mShowInConfigurationUI = new CheckBox();
        private CheckBox mMessageLoadStopwatch = new CheckBox();
        private CheckBox mLogSceneSnapshots = new CheckBox();

        public LogicalFrameBufferControl()
            : base("LogicalFrameBuffer")
        {
            // The boxes sit at x 10 and at y 10, 35 and 60, 25 pixels apart; a fourth box would go
            // at 85.
            AddCheckBox(mShowInConfigurationUI, "Show the debugging pages in the configuration", 10);
            AddCheckBox(mMessageLoadStopwatch, "Log the time each message load takes", 35);
            AddCheckBox(mLogSceneSnapshots, "Log every scene snapshot", 60);

            // This runs after the boxes are added, so they show the stored values when the page
            // first appears.
            LoadFromSettings();
        }

        /// <summary>
        /// Text, autosize and position are set before the box joins the body panel.
        /// </summary>
        private void AddCheckBox(CheckBox checkBox, string text, int top)
        {
            checkBox.Text = text;
            checkBox.AutoSize = true;
            checkBox.Location = new System.Drawing.Point(10, top);
            mBody.Controls.Add(checkBox);
        }

        /// <summary>
        /// Each box maps to one setting, and reading and writing must name the same property for
        /// it.
        /// </summary>
        public override void LoadFromSettings()
        {
            mShowInConfigurationUI.Checked = PluginConfiguration.Instance.LogicalFrameBuffer_ShowInConfigurationUI;
            mMessageLoadStopwatch.Checked = PluginConfiguration.Instance.LogicalFrameBuffer_MessageLoadStopwatch;
            mLogSceneSnapshots.Checked = PluginConfiguration.Instance.LogicalFrameBuffer_LogSceneSnapshots;
        }

        public override void SaveToSettings()
        {
            PluginConfiguration.Instance.LogicalFrameBuffer_ShowInConfigurationUI = mShowInConfigurationUI.Checked;
            PluginConfiguration.Instance.LogicalFrameBuffer_MessageLoadStopwatch = mMessageLoadStopwatch.Checked;
            PluginConfiguration.Instance.LogicalFrameBuffer_LogSceneSnapshots = mLogSceneSnapshots.Checked;
        }
    }
}
