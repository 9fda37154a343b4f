/*
 * Provides the service's configuration window and its viewer-options page. ConfigUI builds every
 * settings panel once, then swaps the one picked in the left explorer bar into a shared host
 * panel, tracking the shown page by its key. Apply and Close save the panels in a fixed order, and
 * Close only shuts the window when that chain succeeds. Reload re-reads only the page now shown.
 * ConfigViewerOptions works on files directly: it lists, restores, deletes and creates backup
 * copies of the global viewer config file in the application's startup folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

using Renlerix.Playlist.PlaylistService;

namespace Renlerix.Isq.Service
{
    /// <summary>
    /// This is the main configuration user interface of IsqService.
    /// </summary>
    public class ConfigUI : Form
    {
        private System.ComponentModel.IContainer components = null;
        private UltraExplorerBar ultraExplorerBar1;
        private Panel pnlControl;
        private Button btnClose;
        private Button btnApply;
        private Button button1;
        private Button btnReload;

        /* The current settings key in the explorer bar */
        private string mCurrentKey;

        /* Configuration interface for general settings */
        private ConfigGeneral mUIGeneral;

        /* Configuration interface for logging settings */
        private ConfigLogging mUILogging;

        /* Configuration interface for viewer options */
        private ConfigViewerOptions mUIViewerOptions;

        /* Configuration interface for plugins */
        private ConfigPlugins mUIPlugins;

        /* Configuration interface for the TargetPoller */
        private ConfigDebugTargetPoller mUIDebugTargetPoller;

        /* Configuration interface for the PlaylistCursor */
        private ConfigDebugPlaylistCursor mUIDebugPlaylistCursor;

        /// <summary>
        /// Creates and initialized all the components in the user interface.  This includes all
        /// the children configuration panels.
        /// </summary>
        public ConfigUI()
        {
            InitializeComponent();

            // Each panel is created once and kept in a field, so switching pages reuses the same
            // instance and keeps unsaved edits.
            mUIGeneral = new ConfigGeneral();
            mUILogging = new ConfigLogging();
            mUIViewerOptions = new ConfigViewerOptions();
            mUIPlugins = new ConfigPlugins();
            mUIDebugTargetPoller = new ConfigDebugTargetPoller();
            mUIDebugPlaylistCursor = new ConfigDebugPlaylistCursor();

            // The Debugging group starts hidden. It is shown if either debug panel asks for it:
            // the TargetPoller through its own property, the PlaylistCursor through the shared
            // PlaylistServiceConfiguration instance.
            if (mUIDebugTargetPoller.ShowInConfigurationUI || PlaylistServiceConfiguration.Instance.PlaylistCursor_ShowInConfigurationUI)
                ultraExplorerBar1.Groups["Debugging"].Visible = true;

            // mCurrentKey is still null here, so the equality check in ChangeUIPanel fails and
            // General becomes the first page shown.
            ChangeUIPanel(mUIGeneral, "General");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            UltraExplorerBarGroup ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
            UltraExplorerBarItem ultraExplorerBarItem1 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraExplorerBarItem ultraExplorerBarItem2 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UltraExplorerBarItem ultraExplorerBarItem3 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            UltraExplorerBarItem ultraExplorerBarItem4 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            UltraExplorerBarGroup ultraExplorerBarGroup2 = new UltraExplorerBarGroup();
            UltraExplorerBarItem ultraExplorerBarItem5 = new UltraExplorerBarItem();
            UltraExplorerBarItem ultraExplorerBarItem6 = new UltraExplorerBarItem();
            this.ultraExplorerBar1 = new UltraExplorerBar();
            this.pnlControl = new Panel();
            this.btnClose = new Button();
            this.btnApply = new Button();
            this.button1 = new Button();
            this.btnReload = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraExplorerBar1
            // 
            this.ultraExplorerBar1.Dock = DockStyle.Left;
            ultraExplorerBarItem1.Key = "General";
            appearance1.Image = Properties.Resources.application;
            ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = appearance1;
            ultraExplorerBarItem1.Text = "General";
            ultraExplorerBarItem2.Key = "Logging";
            appearance2.Image = Properties.Resources._32x32Logging;
            ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = appearance2;
            ultraExplorerBarItem2.Text = "Logging";
            ultraExplorerBarItem3.Key = "ViewerOptions";
            appearance3.Image = Properties.Resources.tv;
            ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance3;
            ultraExplorerBarItem3.Text = "Viewer Options";
            ultraExplorerBarItem4.Key = "Plugins";
            appearance4.Image = Properties.Resources.plug;
            ultraExplorerBarItem4.Settings.AppearancesSmall.Appearance = appearance4;
            ultraExplorerBarItem4.Text = "Plugins";
            ultraExplorerBarGroup1.Items.AddRange(new UltraExplorerBarItem[] {
                ultraExplorerBarItem1,
                ultraExplorerBarItem2,
                ultraExplorerBarItem3,
                ultraExplorerBarItem4});
            ultraExplorerBarGroup1.Text = "Application";
            ultraExplorerBarItem5.Key = "DebugPlaylistCursor";
            ultraExplorerBarItem5.Text = "PlaylistCursor";
            ultraExplorerBarItem6.Key = "DebugTargetPoller";
            ultraExplorerBarItem6.Text = "TargetPoller";
            ultraExplorerBarGroup2.Items.AddRange(new UltraExplorerBarItem[] {
                ultraExplorerBarItem5,
                ultraExplorerBarItem6});
            ultraExplorerBarGroup2.Key = "Debugging";
            ultraExplorerBarGroup2.Text = "Debugging";
            ultraExplorerBarGroup2.Visible = false;
            this.ultraExplorerBar1.Groups.AddRange(new UltraExplorerBarGroup[] {
                ultraExplorerBarGroup1,
                ultraExplorerBarGroup2});
            this.ultraExplorerBar1.Location = new Point(0, 0);
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.Size = new Size(188, 368);
            this.ultraExplorerBar1.TabIndex = 0;
            this.ultraExplorerBar1.ItemClick += new ItemClickEventHandler(this.ultraExplorerBar1_ItemClick);
            // 
            // pnlControl
            // 
            this.pnlControl.Location = new Point(192, 6);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new Size(426, 325);
            this.pnlControl.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(527, 337);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(91, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(430, 337);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(91, 27);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(194, 337);
            this.button1.Name = "button1";
            this.button1.Size = new Size(91, 27);
            this.button1.TabIndex = 2;
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btnReload
            // 
            this.btnReload.Location = new Point(194, 337);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new Size(91, 27);
            this.btnReload.TabIndex = 2;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new EventHandler(this.btnReload_Click);
            // 
            // ConfigUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 368);
            this.ControlBox = false;
            // The title comes before FormBorderStyle: with no control box an empty title has no
            // caption, and Mono would size the window without one, then take it from the client area.
            this.Text = "Configure iSQ Service";
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.ultraExplorerBar1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigUI";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Changes the current user control to a new one.
        /// </summary>
        /// 
        /// <param name="control">The new control to be populated to the main panel</param>
        /// <param name="key">The name of the new control</param>
        private void ChangeUIPanel(UserControl control, string key)
        {
            // Returns early when the page is already shown, so clicking the current item does not
            // clear and re-add the same control.
            if (key.Equals(mCurrentKey))
                return;

            // Clear only detaches the previous panel without disposing it. That panel is still
            // held in its field and can be added back later.
            pnlControl.Controls.Clear();
            pnlControl.Controls.Add(control);
            mCurrentKey = key;
        }

        /// <summary>
        /// Changes what control is shown based upon what the user selects.
        /// </summary>
        private void ultraExplorerBar1_ItemClick(object sender, ItemEventArgs e)
        {
            switch (e.Item.Key)
            {
                case "General":
                    ChangeUIPanel(mUIGeneral, e.Item.Key);
                    break;
                case "Logging":
                    ChangeUIPanel(mUILogging, e.Item.Key);
                    break;
                // Clicking this item refreshes the backup list every time, so files added or
                // deleted on disk since the last visit show up.
                case "ViewerOptions":
                    ChangeUIPanel(mUIViewerOptions, e.Item.Key);
                    mUIViewerOptions.PopulateBackups();
                    break;
                case "Plugins":
                    ChangeUIPanel(mUIPlugins, e.Item.Key);
                    break;
                case "DebugTargetPoller":
                    ChangeUIPanel(mUIDebugTargetPoller, e.Item.Key);
                    break;
                case "DebugPlaylistCursor":
                    ChangeUIPanel(mUIDebugPlaylistCursor, e.Item.Key);
                    break;
            }
        }

        /// <summary>
        /// Saves any changes and closes the window.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // If any panel's Save returns false, the window stays open so the user can correct the
            // input.
            if (Save())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Thorough saving for all the user controls. 
        /// </summary>
        private bool Save()
        {
            // Panels save in this order: General, Logging, Plugins, PlaylistCursor, TargetPoller.
            // The first failure returns false, and the panels after it are not saved. The
            // PlaylistCursor result does not stop the chain. Viewer options are not part of this,
            // because their buttons write files at once.
            if (!mUIGeneral.Save()) return false;
            if (!mUILogging.Save()) return false;
            if (!mUIPlugins.Save()) return false;
            mUIDebugPlaylistCursor.Save();
            if (!mUIDebugTargetPoller.Save()) return false;

            return true;
        }

        /// <summary>
        /// Saves any changes.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Reloads the current control.
        /// </summary>
        private void btnReload_Click(object sender, EventArgs e)
        {
            // Only four pages have a case here. On Viewer Options or Plugins, Reload does nothing.
            // The debug panels are refreshed through Load rather than Reload.
            switch (mCurrentKey)
            {
                case "General":
                    mUIGeneral.Reload();
                    break;
                case "Logging":
                    mUILogging.Reload();
                    break;
                case "DebugTargetPoller":
                    mUIDebugTargetPoller.Load();
                    break;
                case "DebugPlaylistCursor":
                    mUIDebugPlaylistCursor.Load();
                    break;
            }
        }
    }

    /// <summary>
    /// User control for isq visual client viewer options.
    /// </summary>
    public class ConfigViewerOptions : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Button btnUseDefault;
        private GroupBox groupBox2;
        private Button btnRemove;
        private Button btnRestore;
        private ListBox listBackups;
        private Button btnBackupCurrent;

        /// <summary>
        /// Search pattern for backups in the startup folder. GenerateBackupFilename uses the same
        /// prefix and extension, so new backups match it and show up in the list.
        /// </summary>
        public static string sBackupFilter = "pvcbck_*.xml";

        public ConfigViewerOptions()
        {
            InitializeComponent();
            PopulateBackups();
        }

        /// <summary>
        /// Populates the listview that contains all the backups.
        /// </summary>
        public void PopulateBackups()
        {
            // The list holds bare file names. Restore and Remove rebuild the full path by joining
            // Application.StartupPath with a backslash.
            listBackups.Items.Clear();
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(Application.StartupPath);
            System.IO.FileInfo[] backups = di.GetFiles(sBackupFilter);

            foreach (System.IO.FileInfo fi in backups)
            {
                listBackups.Items.Add(fi.Name);
            }
        }

        /// <summary>
        /// Attempts to write the specified file contents to the specified filename.
        /// </summary>
        /// 
        /// <param name="file">The filename to write to</param>
        /// <param name="contents">The stuff that gets written to the file</param>
        private void WriteToFile(string file, string contents)
        {
            // StreamWriter opened with just a path replaces any existing file. Only IOException is
            // caught and reported; other exception types reach the caller.
            try
            {
                string sVSettings = contents;
                System.IO.TextWriter tw = new System.IO.StreamWriter(file);
                tw.Write(sVSettings);
                tw.Flush();
                tw.Close();
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("There was an error writing to " + file);
            }
        }

        /// <summary>
        /// Returns the contents of the file if successful or an empty string if otherwise.
        /// </summary>
        /// 
        /// <param name="file">The file whose contents to return</param>
        private string GetFileContents(string file)
        {
            // An empty return stands for failure, so callers test Length != 0. A file that exists
            // but is empty is treated the same as an unreadable one.
            try
            {
                string sContents;
                System.IO.TextReader tr = new System.IO.StreamReader(file);
                sContents = tr.ReadToEnd();
                tr.Close();

                return sContents;
            }
            catch (System.IO.IOException ioe)
            {
                MessageBox.Show("Could not read " + file + " because:\n" + ioe.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Attempts to write the default viewer config to the current one, effectively erasing
        /// any settings the user has made.
        /// </summary>
        private void btnUseDefault_Click(object sender, EventArgs e)
        {
            // Asks before overwriting, because the default contents replace the user's settings
            // file with no backup.
            DialogResult dr;
            dr = MessageBox.Show("Erase the current settings file and use defaults?", "iSQ Service",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr == DialogResult.Yes)
            {
                WriteToFile(Renlerix.Playlist.PlaylistServer.PlaylistRemoteService.sGlobalPlaylistViewerConfig,
                    Renlerix.Playlist.PlaylistServer.PlaylistRemoteService.sGlobalPlaylistDefaultViewerConfigContents);
            }
        }

        /// <summary>
        /// Restores the selected backup file to the current viewer configuration file.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then the click does nothing.
            if (listBackups.SelectedIndex != -1)
            {
                string filename = (string)listBackups.SelectedItem;
                DialogResult dr;
                dr = MessageBox.Show("Erase the current settings file and use this file?",
                    "iSQ Service", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    // A backup that cannot be read, or that is empty, yields an empty string. In
                    // that case the live config is left untouched.
                    string cfg = GetFileContents(Application.StartupPath + "\\" + filename);
                    if (cfg.Length != 0)
                    {
                        WriteToFile(Renlerix.Playlist.PlaylistServer.PlaylistRemoteService.sGlobalPlaylistViewerConfig, cfg);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected backup file (from hard disk).
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (listBackups.SelectedIndex != -1)
            {
                string filename = (string)listBackups.SelectedItem;
                DialogResult dr;
                dr = MessageBox.Show(filename + " will be deleted permanently.  Continue?",
                    "iSQ Service", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    try
                    {
                        // File.Delete does not throw when the file is already gone. The list is
                        // refreshed only when no IOException occurred.
                        System.IO.File.Delete(Application.StartupPath + "\\" + filename);
                        PopulateBackups();
                    }
                    catch (System.IO.IOException ioe)
                    {
                        MessageBox.Show("Could not delete " + filename + " because: \n" + ioe.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a backup copy of the current viewer configuration file.
        /// </summary>
        private void btnBackupCurrent_Click(object sender, EventArgs e)
        {
            // When the current config cannot be read or is empty, no backup file is created and
            // the list is left as is.
            string cfg = GetFileContents(Renlerix.Playlist.PlaylistServer.PlaylistRemoteService.sGlobalPlaylistViewerConfig);

            if (cfg.Length != 0)
            {
                WriteToFile(Application.StartupPath + "\\" + GenerateBackupFilename(), cfg);
                PopulateBackups();
            }
        }

        /// <summary>
        /// Generates an unused viewer backup filename for the configuration backup.
        /// </summary>
        /// 
        /// <returns>The filename only (without path information) of the viewer backup config file</returns>
        public static string GenerateBackupFilename()
        {
            // Colons in the long time string are turned into underscores, because ':' is not
            // allowed in Windows file names. For example, a time rendered as 14:05:09 becomes
            // 14_05_09 in the name.
            string filename = "pvcbck_" + DateTime.Now.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString().Replace(':', '_') + ".xml";
            
            // When a backup with this name already exists, the name is rebuilt from the clock
            // until the time text changes to a free name. This can spin until the next change in
            // the formatted time.
            while (System.IO.File.Exists(Application.StartupPath + "\\" + filename))
            {
                filename = "pvcbck_" + DateTime.Now.ToLongDateString() + " at " +
                    DateTime.Now.ToLongTimeString().Replace(':', '_') + ".xml";
            }

            return filename;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.btnUseDefault = new Button();
            this.groupBox2 = new GroupBox();
            this.listBackups = new ListBox();
            this.btnRestore = new Button();
            this.btnRemove = new Button();
            this.btnBackupCurrent = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBackupCurrent);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.btnUseDefault);
            this.groupBox1.Location = new Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(416, 315);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Viewer Options";
            // 
            // btnUseDefault
            // 
            this.btnUseDefault.Location = new Point(15, 30);
            this.btnUseDefault.Name = "btnUseDefault";
            this.btnUseDefault.Size = new Size(171, 22);
            this.btnUseDefault.TabIndex = 1;
            this.btnUseDefault.Text = "Restore Default Configuration";
            this.btnUseDefault.UseVisualStyleBackColor = true;
            this.btnUseDefault.Click += new EventHandler(this.btnUseDefault_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnRemove);
            this.groupBox2.Controls.Add(this.btnRestore);
            this.groupBox2.Controls.Add(this.listBackups);
            this.groupBox2.Location = new Point(15, 57);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(386, 140);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Backups";
            // 
            // listBackups
            // 
            this.listBackups.FormattingEnabled = true;
            this.listBackups.Location = new Point(5, 23);
            this.listBackups.Name = "listBackups";
            this.listBackups.Size = new Size(376, 82);
            this.listBackups.TabIndex = 0;
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new Point(5, 110);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new Size(74, 22);
            this.btnRestore.TabIndex = 1;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(306, 111);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(74, 22);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnBackupCurrent
            // 
            this.btnBackupCurrent.Location = new Point(293, 29);
            this.btnBackupCurrent.Name = "btnBackupCurrent";
            this.btnBackupCurrent.Size = new Size(102, 22);
            this.btnBackupCurrent.TabIndex = 0;
            this.btnBackupCurrent.Text = "Backup Current";
            this.btnBackupCurrent.UseVisualStyleBackColor = true;
            this.btnBackupCurrent.Click += new EventHandler(this.btnBackupCurrent_Click);
            // 
            // ConfigViewerOptions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ConfigViewerOptions";
            this.Size = new Size(426, 325);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
