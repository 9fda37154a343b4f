/*
 * Builds the plugin's configuration dialog on the shared configuration singleton. It creates the
 * two page controls, registers them with icons under a single "Plug-In" item group, and opens on
 * the General page.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Properties;
using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration
{
    /// <summary>
    /// The plugin configuration dialog
    /// </summary>
    public partial class ConfigurationDialog : Renlerix.Isq.Utilities.Configuration.Dialog
    {
        //Add new pages (DialogControls) here.
        private readonly GeneralControl generalControl;
        private readonly BmmlFileConfigControl bmmlFileConfigControl;

        public ConfigurationDialog()
            : base(Configuration.PluginConfiguration.Instance)
        {
            //List all new pages here.
            this.generalControl = new GeneralControl();
            this.bmmlFileConfigControl = new BmmlFileConfigControl();
            //Do not change anything below.

            this.InitializeComponent();

            // Each item pairs the caption shown for a page with its page control and an icon from
            // the plugin resources.
            var pluginItemGroup = new ItemGroup("Plug-In");

            pluginItemGroup.AddItem(
                new Item(
                    "General",
                    this.generalControl,
                    Resources.ConfigurationIcon_General));
            pluginItemGroup.AddItem(
                new Item(
                    "BMML File Ingestion",
                    this.bmmlFileConfigControl,
                    Resources.ConfigurationIcon_BmmlFileIngest));

            this.AddItemGroup(pluginItemGroup);

            // Opens the dialog on the General page, which is one of the controls registered in the
            // group above.
            this.ShowDialogControl(this.generalControl);
        }
    }
}
