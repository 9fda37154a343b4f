namespace iSQXClypsPlugin
{
    partial class XClypsDatabaseServerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpXClypsDatabaseSetting = new System.Windows.Forms.GroupBox();
            this.txtXClypsDatabaseServer = new System.Windows.Forms.TextBox();
            this.lblXClypsDatabaseServer = new System.Windows.Forms.Label();
            this.grpXClypsDatabaseSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpXClypsDatabaseSetting
            // 
            this.grpXClypsDatabaseSetting.Controls.Add(this.txtXClypsDatabaseServer);
            this.grpXClypsDatabaseSetting.Controls.Add(this.lblXClypsDatabaseServer);
            this.grpXClypsDatabaseSetting.Location = new System.Drawing.Point(0, 0);
            this.grpXClypsDatabaseSetting.Name = "grpXClypsDatabaseSetting";
            this.grpXClypsDatabaseSetting.Size = new System.Drawing.Size(376, 65);
            this.grpXClypsDatabaseSetting.TabIndex = 7;
            this.grpXClypsDatabaseSetting.TabStop = false;
            this.grpXClypsDatabaseSetting.Text = "XClyps Database Setting";
            // 
            // txtXClypsDatabaseServer
            // 
            this.txtXClypsDatabaseServer.Location = new System.Drawing.Point(134, 26);
            this.txtXClypsDatabaseServer.Name = "txtXClypsDatabaseServer";
            this.txtXClypsDatabaseServer.Size = new System.Drawing.Size(236, 20);
            this.txtXClypsDatabaseServer.TabIndex = 1;
            // 
            // lblXClypsDatabaseServer
            // 
            this.lblXClypsDatabaseServer.AutoSize = true;
            this.lblXClypsDatabaseServer.Location = new System.Drawing.Point(6, 29);
            this.lblXClypsDatabaseServer.Name = "lblXClypsDatabaseServer";
            this.lblXClypsDatabaseServer.Size = new System.Drawing.Size(122, 13);
            this.lblXClypsDatabaseServer.TabIndex = 0;
            this.lblXClypsDatabaseServer.Text = "XClyps Database Server";
            // 
            // XClypsDatabaseServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpXClypsDatabaseSetting);
            this.Name = "XClypsDatabaseServerControl";
            this.Size = new System.Drawing.Size(376, 65);
            this.grpXClypsDatabaseSetting.ResumeLayout(false);
            this.grpXClypsDatabaseSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpXClypsDatabaseSetting;
        private System.Windows.Forms.TextBox txtXClypsDatabaseServer;
        private System.Windows.Forms.Label lblXClypsDatabaseServer;
    }
}
