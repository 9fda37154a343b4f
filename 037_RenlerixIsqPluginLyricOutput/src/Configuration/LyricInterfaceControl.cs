/*
 * Settings page, registered with its base under "LyricInterface", that shows four plugin
 * configuration values in controls and writes them back. The constructor builds the controls first
 * and then loads the current values. SaveToSettings copies the values back into the shared
 * PluginConfiguration instance. The event-logging checkbox and the timeout sit in a group that is
 * enabled only while status via events is checked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    public class LyricInterfaceControl : DialogControl
    {
        private System.ComponentModel.IContainer components;

        public LyricInterfaceControl()
            : base("LyricInterface")
        {
            InitializeComponent();

            LoadFromSettings();
        }

        public override void LoadFromSettings()
        {
            mDebugLogEvents.Checked = PluginConfiguration.Instance.LyricInterface_LogEvents;
            mDebugStatusByEvents.Checked = PluginConfiguration.Instance.LyricInterface_StatusViaEvents;
            // A NumericUpDown accepts only values between its Minimum and Maximum, which
            // InitializeComponent sets to 500 and 60000 milliseconds, so the stored timeout must
            // lie in that range.
            mWaitOneTimeout.Value = PluginConfiguration.Instance.LyricInterface_WaitOneTimeout;
            mSpecificStop.Checked = PluginConfiguration.Instance.LyricInterface_SpecificStop;
        }

        public override void SaveToSettings()
        {
            PluginConfiguration.Instance.LyricInterface_LogEvents = mDebugLogEvents.Checked;
            PluginConfiguration.Instance.LyricInterface_StatusViaEvents = mDebugStatusByEvents.Checked;
            PluginConfiguration.Instance.LyricInterface_WaitOneTimeout = (int)mWaitOneTimeout.Value;
            PluginConfiguration.Instance.LyricInterface_SpecificStop = mSpecificStop.Checked;

        }

        /// <summary>
        /// Setting Checked in LoadFromSettings raises this handler when it changes the value, so
        /// the group's enabled state follows the loaded setting.
        /// </summary>
        private void mDebugStatusByEvents_CheckedChanged(object sender, EventArgs e)
        {
            mEventsSettings.Enabled = mDebugStatusByEvents.Checked;
        }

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
            this.mDebugLogEvents = new System.Windows.Forms.CheckBox();
            this.mDebugStatusByEvents = new System.Windows.Forms.CheckBox();
            this.mInstructions = new System.Windows.Forms.Label();
            this.mWaitOneTimeout = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mEventsSettings = new System.Windows.Forms.GroupBox();
            this.mSpecificStop = new System.Windows.Forms.CheckBox();
            this.mBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mWaitOneTimeout)).BeginInit();
            this.mEventsSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBody
            // 
            this.mBody.Controls.Add(this.mSpecificStop);
            this.mBody.Controls.Add(this.mDebugStatusByEvents);
            this.mBody.Controls.Add(this.mInstructions);
            this.mBody.Controls.Add(this.mEventsSettings);
            this.mBody.Size = new System.Drawing.Size(470, 392);
            // 
            // mDebugLogEvents
            // 
            this.mDebugLogEvents.AutoSize = true;
            this.mDebugLogEvents.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mDebugLogEvents.Location = new System.Drawing.Point(27, 24);
            this.mDebugLogEvents.Name = "mDebugLogEvents";
            this.mDebugLogEvents.Size = new System.Drawing.Size(104, 17);
            this.mDebugLogEvents.TabIndex = 3;
            this.mDebugLogEvents.Text = "Log Lyric events";
            this.mDebugLogEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mDebugLogEvents.UseVisualStyleBackColor = true;
            // 
            // mDebugStatusByEvents
            // 
            this.mDebugStatusByEvents.AutoSize = true;
            this.mDebugStatusByEvents.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mDebugStatusByEvents.Location = new System.Drawing.Point(16, 42);
            this.mDebugStatusByEvents.Margin = new System.Windows.Forms.Padding(16, 16, 3, 3);
            this.mDebugStatusByEvents.Name = "mDebugStatusByEvents";
            this.mDebugStatusByEvents.Size = new System.Drawing.Size(182, 17);
            this.mDebugStatusByEvents.TabIndex = 2;
            this.mDebugStatusByEvents.Text = "Determine Lyric status via events";
            this.mDebugStatusByEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mDebugStatusByEvents.UseVisualStyleBackColor = true;
            this.mDebugStatusByEvents.CheckedChanged += new System.EventHandler(this.mDebugStatusByEvents_CheckedChanged);
            // 
            // mInstructions
            // 
            this.mInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mInstructions.Location = new System.Drawing.Point(0, 0);
            this.mInstructions.Name = "mInstructions";
            this.mInstructions.Size = new System.Drawing.Size(470, 26);
            this.mInstructions.TabIndex = 14;
            this.mInstructions.Text = "These are debugging settings that can be used for testing pre-alpha features.  An" +
                "y changes made may require a restart of the iSQ Service in order to take effect." +
                "";
            // 
            // mWaitOneTimeout
            // 
            this.mWaitOneTimeout.Location = new System.Drawing.Point(144, 48);
            this.mWaitOneTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.mWaitOneTimeout.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.mWaitOneTimeout.Name = "mWaitOneTimeout";
            this.mWaitOneTimeout.Size = new System.Drawing.Size(66, 20);
            this.mWaitOneTimeout.TabIndex = 15;
            this.mWaitOneTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mWaitOneTimeout.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "WaitOne timeout:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(216, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "milliseconds";
            // 
            // mEventsSettings
            // 
            this.mEventsSettings.Controls.Add(this.label2);
            this.mEventsSettings.Controls.Add(this.mWaitOneTimeout);
            this.mEventsSettings.Controls.Add(this.mDebugLogEvents);
            this.mEventsSettings.Controls.Add(this.label1);
            this.mEventsSettings.Location = new System.Drawing.Point(9, 42);
            this.mEventsSettings.Name = "mEventsSettings";
            this.mEventsSettings.Size = new System.Drawing.Size(450, 84);
            this.mEventsSettings.TabIndex = 19;
            this.mEventsSettings.TabStop = false;
            // 
            // mSpecificStop
            // 
            this.mSpecificStop.AutoSize = true;
            this.mSpecificStop.Location = new System.Drawing.Point(16, 147);
            this.mSpecificStop.Name = "mSpecificStop";
            this.mSpecificStop.Size = new System.Drawing.Size(228, 17);
            this.mSpecificStop.TabIndex = 20;
            this.mSpecificStop.Text = "Use a \"Specific Stop\" on Message Unload";
            this.mSpecificStop.UseVisualStyleBackColor = true;
            // 
            // LyricInterfaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LyricInterfaceControl";
            this.Size = new System.Drawing.Size(486, 421);
            this.mBody.ResumeLayout(false);
            this.mBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mWaitOneTimeout)).EndInit();
            this.mEventsSettings.ResumeLayout(false);
            this.mEventsSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CheckBox mDebugLogEvents;
        private CheckBox mDebugStatusByEvents;
        private Label mInstructions;
        private NumericUpDown mWaitOneTimeout;
        private Label label1;
        private Label label2;
        private GroupBox mEventsSettings;
        private CheckBox mSpecificStop;
    }
}
