/*
 * Edits one playlist cursor setting through a single checkbox. The constructor fills the checkbox
 * from the shared PlaylistServiceConfiguration instance. Save only assigns the checkbox state back
 * to that same property; nothing in this control writes a file.
 */
namespace Renlerix.Isq.Service
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Renlerix.Playlist.PlaylistService;

    public class ConfigDebugPlaylistCursor : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox mPollingGroup;
        private System.Windows.Forms.CheckBox mMaintainCursorHistory;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mPollingGroup = new System.Windows.Forms.GroupBox();
            this.mMaintainCursorHistory = new System.Windows.Forms.CheckBox();
            this.mPollingGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPollingGroup
            // 
            this.mPollingGroup.Controls.Add(this.mMaintainCursorHistory);
            this.mPollingGroup.Location = new System.Drawing.Point(3, 3);
            this.mPollingGroup.Name = "mPollingGroup";
            this.mPollingGroup.Padding = new System.Windows.Forms.Padding(8);
            this.mPollingGroup.Size = new System.Drawing.Size(418, 138);
            this.mPollingGroup.TabIndex = 0;
            this.mPollingGroup.TabStop = false;
            this.mPollingGroup.Text = "PlaylistCursor";
            // 
            // mMaintainCursorHistory
            // 
            this.mMaintainCursorHistory.AutoSize = true;
            this.mMaintainCursorHistory.Location = new System.Drawing.Point(11, 24);
            this.mMaintainCursorHistory.Name = "mMaintainCursorHistory";
            this.mMaintainCursorHistory.Size = new System.Drawing.Size(131, 17);
            this.mMaintainCursorHistory.TabIndex = 0;
            this.mMaintainCursorHistory.Text = "Maintain cursor history";
            this.mMaintainCursorHistory.UseVisualStyleBackColor = true;
            // 
            // ConfigDebugPlaylistCursor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPollingGroup);
            this.Name = "ConfigDebugPlaylistCursor";
            this.Size = new System.Drawing.Size(424, 144);
            this.mPollingGroup.ResumeLayout(false);
            this.mPollingGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        public ConfigDebugPlaylistCursor()
        {
            InitializeComponent();
            // Load must follow InitializeComponent because it writes into the checkbox that method
            // creates.
            this.Load();
        }

        public void Load()
        {
            this.mMaintainCursorHistory.Checked = PlaylistServiceConfiguration.Instance.PlaylistCursor_MaintainCursorHistory;
        }

        public void Save()
        {
            PlaylistServiceConfiguration.Instance.PlaylistCursor_MaintainCursorHistory = this.mMaintainCursorHistory.Checked;
        }
    }
}
