/*
 * Lyric Pro settings page that maps four checkboxes one-to-one onto four boolean
 * PluginConfiguration.Instance settings. It loads them when constructed and writes them back when
 * SaveToSettings is called.
 */
using System.Windows.Forms;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Target.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Lyric.Playlist.Commands;
using Renlerix.Lyric.Playlist.Commands.Helpers;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    public partial class LyricProControl : DialogControl
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public LyricProControl()
			: base("Lyric Pro")
        {
            // Creates the checkboxes that LoadFromSettings writes into, so it must run first.
            InitializeComponent();

            // Load user settings
            LoadFromSettings();
        }
        /// <summary>
        /// Load from settings
        /// </summary>
        public override void LoadFromSettings()
        {
            // Only reads: the configuration stays unchanged until SaveToSettings copies the boxes
            // back.
            mStopAllItems.Checked = PluginConfiguration.Instance.LyricPro_StopAllItems;
            mEffectOutOnStop.Checked = PluginConfiguration.Instance.LyricPro_EffectOutOnStop;
            onlyDisplayVisibleTransitions.Checked = PluginConfiguration.Instance.LyricPro_OnlyDisplayVisibleTransition;
            preventLoadsOnEffectInCheckBox.Checked = PluginConfiguration.Instance.LyricPro_PreventLoadsOnEffectIn;
        }

        /// <summary>
        /// Save to settings
        /// </summary>
        public override void SaveToSettings()
        {
            // Writes every box, changed or not, so all four settings are overwritten together.
            PluginConfiguration.Instance.LyricPro_StopAllItems = mStopAllItems.Checked;
            PluginConfiguration.Instance.LyricPro_EffectOutOnStop = mEffectOutOnStop.Checked;
            PluginConfiguration.Instance.LyricPro_OnlyDisplayVisibleTransition = onlyDisplayVisibleTransitions.Checked;
            PluginConfiguration.Instance.LyricPro_PreventLoadsOnEffectIn = preventLoadsOnEffectInCheckBox.Checked;
        }
    }
}
