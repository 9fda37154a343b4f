/*
 * A Windows Forms user control that lets a user pick a logging configuration file (*.icf) and
 * passes it, or other requests, to static Logger methods. The read-only text box is the only store
 * of the chosen path: Select fills it, LogFilename reads or replaces it, and Edit Config File
 * hands it to Logger.EditConfigFile. View Log and Server Settings call Logger without the path,
 * and only View Log catches exceptions and shows their message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renlerix.Utility.Logging
{
	public class LoggingConfigControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox txtConfigFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnViewLog;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnEditConfig;
        private System.Windows.Forms.Button btnViewServer;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Property Exposed to get / set log filename
        /// </summary>
        public string LogFilename
        {
            get
            {
                // Reads the text box directly, so the value is whatever Select or the setter last
                // put there, with no check that it exists.
                return txtConfigFile.Text;
            }
            set
            {
                // Code can still set the path even though ReadOnly stops the user typing one.
                txtConfigFile.Text = value;
            }
        }

		public LoggingConfigControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtConfigFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnViewLog = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEditConfig = new System.Windows.Forms.Button();
            this.btnViewServer = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtConfigFile
            // 
            this.txtConfigFile.Location = new System.Drawing.Point(88, 32);
            this.txtConfigFile.Name = "txtConfigFile";
            this.txtConfigFile.ReadOnly = true;
            this.txtConfigFile.Size = new System.Drawing.Size(264, 20);
            this.txtConfigFile.TabIndex = 0;
            this.txtConfigFile.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Config File";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(352, 24);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(48, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Select";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnViewLog
            // 
            this.btnViewLog.Location = new System.Drawing.Point(100, 104);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(96, 24);
            this.btnViewLog.TabIndex = 3;
            this.btnViewLog.Text = "ViewLog";
            this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEditConfig);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(408, 88);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // btnEditConfig
            // 
            this.btnEditConfig.Location = new System.Drawing.Point(112, 56);
            this.btnEditConfig.Name = "btnEditConfig";
            this.btnEditConfig.Size = new System.Drawing.Size(184, 23);
            this.btnEditConfig.TabIndex = 4;
            this.btnEditConfig.Text = "Edit Config File";
            this.btnEditConfig.Click += new System.EventHandler(this.btnEditConfig_Click);
            // 
            // btnViewServer
            // 
            this.btnViewServer.Location = new System.Drawing.Point(228, 104);
            this.btnViewServer.Name = "btnViewServer";
            this.btnViewServer.Size = new System.Drawing.Size(96, 24);
            this.btnViewServer.TabIndex = 5;
            this.btnViewServer.Text = "Server Settings";
            this.btnViewServer.Click += new System.EventHandler(this.btnViewServer_Click);
            // 
            // LoggingConfigControl
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtConfigFile);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnViewServer);
            this.Controls.Add(this.btnViewLog);
            this.Name = "LoggingConfigControl";
            this.Size = new System.Drawing.Size(424, 144);
            this.Load += new System.EventHandler(this.LoggingConfigControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void LoggingConfigControl_Load(object sender, System.EventArgs e)
		{
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			// The dialog refuses names of files that do not exist, so a chosen path pointed to a
			// real file when it was picked.
			fileDialog.CheckFileExists = true;
			fileDialog.Filter = "Logging Configuration Files (*.icf)|*.icf";
			// On Cancel the previous path is left unchanged.
			if ( fileDialog.ShowDialog(this) == DialogResult.OK )
			{
                txtConfigFile.Text = fileDialog.FileName;
			}
		}

		private void btnEditConfig_Click(object sender, System.EventArgs e)
		{
            // The path goes through as-is, so it is empty if nothing has been selected or set.
            Logger.EditConfigFile(txtConfigFile.Text);
		}

		private void btnViewLog_Click(object sender, System.EventArgs e)
		{
            try
            {
                Logger.ShowLogFile();
            }
            catch(Exception exc)
            {
                // Only the message is shown; the exception type and stack trace are dropped.
                MessageBox.Show(exc.Message);
            }
		}

        private void btnViewServer_Click(object sender, System.EventArgs e)
        {
            // Exceptions from this call are not caught here, unlike View Log.
            Logger.EditServerConfigFile();
        }
    }
}
