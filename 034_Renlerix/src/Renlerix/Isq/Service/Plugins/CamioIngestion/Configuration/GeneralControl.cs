/*
 * Edits two general settings on the shared plugin configuration: whether empty running order
 * updates are delayed, and the delay timeout in seconds. Values are read from the singleton when
 * the control is built and written back by SaveToSettings. The timeout panel is shown only while
 * the delay box is checked.
 */
using System;
using System.Windows.Forms;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;
using Renlerix.Isq.Utilities;
using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration
{
    public partial class GeneralControl : DialogControl
    {
        public GeneralControl()
            : base("General")
        {
            this.InitializeComponent();
            this.LoadFromSettings();
        }

        public override void LoadFromSettings()
        {
            this.delayEmptyRunningOrderUpdatesCheckBox.Checked = PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates;
            // The spinner allows only 0 to 300, so a stored timeout outside that range makes this
            // assignment throw.
            this.delayTimeoutSpinner.Value = PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout;
            // This runs after Checked is set so the panel matches the loaded value.
            this.AdjustVisibilityOfDelayPanel();
        }

        public override void SaveToSettings()
        {
            PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates = this.delayEmptyRunningOrderUpdatesCheckBox.Checked;
            PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout = (int)this.delayTimeoutSpinner.Value;
        }

        private void AdjustVisibilityOfDelayPanel()
        {
            this.delayEmptyRunningOrderUpdatesPanel.Visible = this.delayEmptyRunningOrderUpdatesCheckBox.Checked;
        }

        private void OnDelayEmptyRunningOrderUpdatesCheckedChanged(object sender, EventArgs e)
        {
            this.AdjustVisibilityOfDelayPanel();
        }
    }
}
