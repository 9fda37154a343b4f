/*
 * A settings page titled "General" that moves three plugin settings between
 * PluginConfiguration.Instance and its controls. The constructor fills the controls,
 * SaveToSettings writes them back, and ValidateSettings can block a save when the poll interval is
 * under 50 ms. The "Show User Interface" click is passed on to subscribers of ShowLyricUI_Click.
 * The effects button opens the effect-map editor and then reloads the map into
 * ISQLyricPlugin.sEffectMap.
 */
using System;
using System.Windows.Forms;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
	[CLSCompliant(true)]
	public partial class GeneralControl : Renlerix.Isq.Utilities.Configuration.DialogControl
	{
		public event EventHandler ShowLyricUI_Click;

		public GeneralControl() : base("General")
		{
			InitializeComponent();

			LoadFromSettings();
		}

		public override void LoadFromSettings()
		{
			mClearClipOnStop.Checked = PluginConfiguration.Instance.General_ClearClipOnStop;
			mKillLyricOnStart.Checked = PluginConfiguration.Instance.General_KillLyricOnStart;
			// NumericUpDown throws ArgumentOutOfRangeException when Value falls outside its range,
			// which is 0 to 99999 here.
			mLyricPollInterval.Value = PluginConfiguration.Instance.General_LyricPollInterval;
		}

		public override void SaveToSettings()
		{
			PluginConfiguration.Instance.General_ClearClipOnStop = mClearClipOnStop.Checked;
			PluginConfiguration.Instance.General_KillLyricOnStart = mKillLyricOnStart.Checked;
			PluginConfiguration.Instance.General_LyricPollInterval = (int)mLyricPollInterval.Value;
		}

		public override bool ValidateSettings()
		{
			if ((int)mLyricPollInterval.Value < 50)
			{
				DialogResult theResult = MessageBox.Show(ParentForm,
				                                         "Using a short Lyric Polling Interval may result in Lyric instability.  It is recommended that you use at least 50 milliseconds as the Polling Interval.  Would you like to adjust this value now?",
				                                         "Warning", MessageBoxButtons.YesNo,
				                                         MessageBoxIcon.Warning);
				// Yes means the user wants to fix the value, so false keeps the dialog open. No
				// accepts it. For example, 30 prompts and 50 does not.
				return (theResult == DialogResult.Yes ? false : true);
			}
			return true;
		}

		void mShowLyricUI_Click(object sender, EventArgs e)
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null call.
			EventHandler handler = ShowLyricUI_Click;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		void mTransitionsEffects_Click(object sender, EventArgs e)
		{
			ConfigEffectMaps configForm = new ConfigEffectMaps();
            configForm.ShowDialog();

            // Reload the EffectMap incase they changed it
            EffectMapXML effectMap = EffectMapXML.Load(ConfigEffectMaps.EffectMapDefaultFile);
            // When Load yields null, the effect map already in use stays in place.
            if (effectMap != null)
            {
                ISQLyricPlugin.sEffectMap = effectMap;
            }
        }
	}
}
