using System.Windows.Forms;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Lyric.Playlist;
using Renlerix.Lyric.Playlist.Commands;
using Renlerix.Lyric.Playlist.Commands.Helpers;
using Renlerix.Target.Lyric;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    partial class LyricProControl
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
            if (disposing && components != null)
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
            this.mStopAllItems = new System.Windows.Forms.CheckBox();
            this.mInstructions = new System.Windows.Forms.Label();
            this.mEffectOutOnStop = new System.Windows.Forms.CheckBox();
            this.onlyDisplayVisibleTransitions = new System.Windows.Forms.CheckBox();
            this.preventLoadsOnEffectInCheckBox = new System.Windows.Forms.CheckBox();
            this.mBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBody
            // 
            this.mBody.Controls.Add(this.preventLoadsOnEffectInCheckBox);
            this.mBody.Controls.Add(this.onlyDisplayVisibleTransitions);
            this.mBody.Controls.Add(this.mEffectOutOnStop);
            this.mBody.Controls.Add(this.mStopAllItems);
            this.mBody.Controls.Add(this.mInstructions);
            this.mBody.Size = new System.Drawing.Size(386, 255);
            // 
            // mStopAllItems
            // 
            this.mStopAllItems.AutoSize = true;
            this.mStopAllItems.Location = new System.Drawing.Point(16, 16+26);
            this.mStopAllItems.Margin = new System.Windows.Forms.Padding(16, 16, 3, 3);
            this.mStopAllItems.Name = "mStopAllItems";
            this.mStopAllItems.Size = new System.Drawing.Size(212, 17);
            this.mStopAllItems.TabIndex = 1;
            this.mStopAllItems.Text = "Remove all items from output on \"Stop\"";
            this.mStopAllItems.UseVisualStyleBackColor = true;
            // 
            // mInstructions
            // 
            this.mInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mInstructions.Location = new System.Drawing.Point(0, 0);
            this.mInstructions.Name = "mInstructions";
            this.mInstructions.Size = new System.Drawing.Size(386, 26);
            this.mInstructions.TabIndex = 9;
            this.mInstructions.Text = "These options are specific to Lyric Pro.  Any changes made may require a restart o" +
    "f the iSQ Service in order to take effect.";
            // 
            // mEffectOutOnStop
            // 
            this.mEffectOutOnStop.AutoSize = true;
            this.mEffectOutOnStop.Location = new System.Drawing.Point(16, 65);
            this.mEffectOutOnStop.Name = "mEffectOutOnStop";
            this.mEffectOutOnStop.Size = new System.Drawing.Size(134, 17);
            this.mEffectOutOnStop.TabIndex = 10;
            this.mEffectOutOnStop.Text = "\"Effect Out\" on \"Stop\"";
            this.mEffectOutOnStop.UseVisualStyleBackColor = true;
            // 
            // onlyDisplayVisibleTransitions
            // 
            this.onlyDisplayVisibleTransitions.AutoSize = true;
            this.onlyDisplayVisibleTransitions.Location = new System.Drawing.Point(16, 88);
            this.onlyDisplayVisibleTransitions.Name = "onlyDisplayVisibleTransitions";
            this.onlyDisplayVisibleTransitions.Size = new System.Drawing.Size(164, 17);
            this.onlyDisplayVisibleTransitions.TabIndex = 11;
            this.onlyDisplayVisibleTransitions.Text = "Only display visible transitions";
            this.onlyDisplayVisibleTransitions.UseVisualStyleBackColor = true;
            // 
            // preventLoadsOnEffectInCheckBox
            // 
            this.preventLoadsOnEffectInCheckBox.AutoSize = true;
            this.preventLoadsOnEffectInCheckBox.Location = new System.Drawing.Point(16, 111);
            this.preventLoadsOnEffectInCheckBox.Name = "preventLoadsOnEffectInCheckBox";
            this.preventLoadsOnEffectInCheckBox.Size = new System.Drawing.Size(363, 17);
            this.preventLoadsOnEffectInCheckBox.TabIndex = 12;
            this.preventLoadsOnEffectInCheckBox.Text = "Prevent loading of messages while the \"Effect In\" transition is animating";
            this.preventLoadsOnEffectInCheckBox.UseVisualStyleBackColor = true;
            // 
            // LyricProControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LyricProControl";
            this.Size = new System.Drawing.Size(402, 284);
            this.mBody.ResumeLayout(false);
            this.mBody.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CheckBox mStopAllItems;
        private Label mInstructions;
        private CheckBox mEffectOutOnStop;
        private CheckBox onlyDisplayVisibleTransitions;
        private CheckBox preventLoadsOnEffectInCheckBox;
    }
}
