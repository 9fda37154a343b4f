/*
 * Settings page that switches BMML folder ingestion on or off and picks the folder, copying both
 * values to and from PluginConfiguration.Instance. The browse button fills the text box from a
 * folder dialog. Validation rejects an enabled setting whose folder does not exist.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration
{
    /// <summary>
    /// The "BMML File Ingestion" page: BMML files dropped into the chosen folder are ingested.
    /// </summary>
    public class BmmlFileConfigControl : DialogControl
    {
        private readonly CheckBox enabledCheckBox = new CheckBox { Text = "Ingest BMML files dropped into a folder", AutoSize = true, Location = new Point(3, 3) };
        private readonly Label folderLabel = new Label { Text = "Folder:", AutoSize = true, Location = new Point(3, 32) };
        private readonly TextBox folderTextBox = new TextBox { Location = new Point(50, 29), Size = new Size(260, 20) };
        private readonly Button browseButton = new Button { Text = "...", Location = new Point(316, 27), Size = new Size(30, 23) };

        public BmmlFileConfigControl()
            : base("BMML File Ingestion")
        {
            // The controls go into the base page's body panel and keep their fixed locations.
            this.mBody.Controls.AddRange(new Control[] { enabledCheckBox, folderLabel, folderTextBox, browseButton });
            this.browseButton.Click += this.OnBrowseClick;
            // The page is filled from the stored settings as soon as it is built.
            this.LoadFromSettings();
        }

        public override void LoadFromSettings()
        {
            this.enabledCheckBox.Checked = PluginConfiguration.Instance.BmmlFile_Enabled;
            this.folderTextBox.Text = PluginConfiguration.Instance.BmmlFile_WatchFolder;
        }

        public override void SaveToSettings()
        {
            // Only the configuration properties are set here.
            PluginConfiguration.Instance.BmmlFile_Enabled = this.enabledCheckBox.Checked;
            PluginConfiguration.Instance.BmmlFile_WatchFolder = this.folderTextBox.Text;
        }

        public override bool ValidateSettings()
        {
            // A disabled page always passes. When enabled, an empty or nonexistent folder shows a
            // message and fails.
            if (this.enabledCheckBox.Checked && !Directory.Exists(this.folderTextBox.Text))
            {
                MessageBox.Show(this, "The BMML folder \"" + this.folderTextBox.Text + "\" does not exist.", "BMML File Ingestion");
                return false;
            }
            return true;
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the typed path; cancelling leaves the text unchanged.
                dialog.SelectedPath = this.folderTextBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.folderTextBox.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
