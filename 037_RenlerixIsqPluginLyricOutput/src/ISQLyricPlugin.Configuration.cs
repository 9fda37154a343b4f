using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

using Renlerix;
using Renlerix.Isq.Shared;

using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	/// <summary>
	/// This class is the container object for the OutputPlugin
	/// </summary>
	public partial class ISQLyricPlugin
	{
		/// <summary>
		/// Returns GroupList used in  Macro.
		/// </summary>
        /// <returns>List of available macros from the plugin configuration</returns>
		private List<Macro> GetAvailableMacros()
		{
            List<Macro> availableMacros = new List<Macro>();
            // Macros are flattened across every group in the configured order, so the same macro
            // appearing in two groups is returned twice.
            List<MacroGroup> availableMacroGroups = Configuration.PluginConfiguration.Instance.Macros_GroupList.MacroGroups;
            foreach (MacroGroup group in availableMacroGroups)
            {
                foreach (Macro macro in group)
                {
                    availableMacros.Add(macro);
                }
            }
			return availableMacros;
		}

		#region Macro Settings
		/// <summary>
		/// Function to get the Macros Enabled Check
		/// </summary>
        /// <returns>True if Macros are Supported</returns>
		private bool GetMacrosEnabled()
		{
            return Configuration.PluginConfiguration.Instance.Macros_Supported;
		}
		#endregion

        /// <summary>
        /// This is used as a callback for the Configuration Dialog
        /// </summary>
        private void ConfigurationDialog_General_ShowLyricUI_Click( object sender, EventArgs e )
        {
            // Advanced mode is set before the modal suppressor is enabled, the order in which the
            // interface receives them from this handler.
            mTargetAgent.AdvancedMode = true;
            mTargetAgent.EnableModalSuppressor( true );
        }

        private void ConfigurationDialog_VisibleChanged( object sender, EventArgs e )
        {
            // Settings are reloaded on every visibility change, both show and hide, so the dialog
            // reflects configuration changed elsewhere.
            sConfigurationDialog.ReloadSettings();
        }
	}
}
