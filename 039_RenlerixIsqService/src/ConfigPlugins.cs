using System;
using System.Windows.Forms;

namespace Renlerix.Isq.Service
{
    using Renlerix.Isq.Plugin;

    /// <summary>
    /// Lists the loaded plugins and opens a plugin's own configuration dialog.
    /// </summary>
    public class ConfigPlugins : UserControl
    {
        private ListView lstPlugins;
        private Button btnConfigure;

        public ConfigPlugins()
        {
            InitializeComponent();

            if (iSQPluginManager.Current != null)
            {
                foreach (IISQPlugin plugin in iSQPluginManager.Current.LoadedPlugins)
                {
                    ListViewItem item = new ListViewItem(new string[] { plugin.Name, plugin.Version, plugin.AssemblyName, plugin.Description });
                    item.Tag = plugin;
                    lstPlugins.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The page keeps no settings of its own; each plugin saves through its own dialog.
        /// </summary>
        public bool Save()
        {
            return true;
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            if (lstPlugins.SelectedItems.Count == 0)
                return;

            Form dialog = ((IISQPlugin)lstPlugins.SelectedItems[0].Tag).ConfigurationDialog;
            if (dialog != null)
                dialog.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            this.lstPlugins = new ListView();
            this.btnConfigure = new Button();
            this.SuspendLayout();
            // 
            // lstPlugins
            // 
            this.lstPlugins.Columns.Add("Name", 110);
            this.lstPlugins.Columns.Add("Version", 60);
            this.lstPlugins.Columns.Add("Assembly", 100);
            this.lstPlugins.Columns.Add("Description", 150);
            this.lstPlugins.FullRowSelect = true;
            this.lstPlugins.HideSelection = false;
            this.lstPlugins.Location = new System.Drawing.Point(3, 3);
            this.lstPlugins.MultiSelect = false;
            this.lstPlugins.Name = "lstPlugins";
            this.lstPlugins.Size = new System.Drawing.Size(420, 286);
            this.lstPlugins.TabIndex = 0;
            this.lstPlugins.View = View.Details;
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(323, 295);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(100, 25);
            this.btnConfigure.TabIndex = 1;
            this.btnConfigure.Text = "Configure...";
            this.btnConfigure.Click += new EventHandler(this.btnConfigure_Click);
            // 
            // ConfigPlugins
            // 
            this.Controls.Add(this.lstPlugins);
            this.Controls.Add(this.btnConfigure);
            this.Name = "ConfigPlugins";
            this.Size = new System.Drawing.Size(426, 325);
            this.ResumeLayout(false);
        }
    }
}
