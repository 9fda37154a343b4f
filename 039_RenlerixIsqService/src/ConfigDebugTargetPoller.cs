/*
 * Lets the user choose event-based or interval-based target polling, a polling frequency in
 * milliseconds and a polling thread priority. Each control event writes straight into the shared
 * PlaylistServiceConfiguration instance as soon as the user changes it, and Save then persists the
 * whole configuration. Both modes share one numeric box: the checked radio button moves the box
 * and its milliseconds label beside itself and decides which frequency setting the box reads and
 * writes.
 */
namespace Renlerix.Isq.Service
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Renlerix.Isq.Utilities.Configuration;
    using Renlerix.Playlist.PlaylistService;

    public class ConfigDebugTargetPoller : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox mPollingGroup;
        private System.Windows.Forms.RadioButton mEventPolling;
        private System.Windows.Forms.NumericUpDown mInterval;
        private System.Windows.Forms.RadioButton mIntervalPolling;
        private System.Windows.Forms.Label mMilliseconds;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox mPollingPriority;

        /// <summary>
        /// Read from the configuration on every access; nothing in this control changes it.
        /// </summary>
        public bool ShowInConfigurationUI
        {
            get
            {
                return PlaylistServiceConfiguration.Instance.TargetPoller_ShowInConfigurationUI;
            }
        }

        public ConfigDebugTargetPoller()
        {
            InitializeComponent();
            this.Load();
        }

        /// <summary>
        /// Setting the controls here raises their change handlers, which write the same values back
        /// into the configuration. The radio button is checked before the box value is set, so
        /// mInterval_ValueChanged stores the value under the matching frequency. A stored frequency
        /// outside the box's 1 to 60000 range makes the Value assignment throw.
        /// </summary>
        public void Load()
        {
            if (PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling)
            {
                this.mEventPolling.Checked = true;
                this.mInterval.Value = PlaylistServiceConfiguration.Instance.TargetPoller_EventPollingFrequency;
            }
            else
            {
                this.mIntervalPolling.Checked = true;
                this.mInterval.Value = PlaylistServiceConfiguration.Instance.TargetPoller_IntervalPollingFrequency;
            }

            // The combo lists priorities from Highest down, and ThreadPriority runs from Lowest =
            // 0 to Highest = 4. The index is therefore Highest minus the stored value: for
            // example, Normal (2) gives 4 − 2 = 2, the third entry.
            this.mPollingPriority.SelectedIndex = (int)ThreadPriority.Highest - (int)(PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority);
        }

        public bool Save()
        {
            // The handlers have already placed every value in the instance, so this only persists
            // it and returns the result of the configuration's own Save.
            return ((Configuration<PlaylistServiceConfiguration.Settings>)PlaylistServiceConfiguration.Instance).Save();
        }

        private void mEventPolling_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is assigned only when it differs, so a call from Load that merely restores
            // the stored mode leaves the setting untouched.
            if (PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling != mEventPolling.Checked)
            {
                PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling = mEventPolling.Checked;
            }
            
            // This handler also runs when this button is unchecked because its partner was
            // checked; only the newly checked button repositions and reloads the box.
            if (!mEventPolling.Checked)
                return;
            this.mInterval.Top = mEventPolling.Top;
            // Setting Value raises mInterval_ValueChanged, which writes the same number back into
            // the event frequency because this button is now checked.
            this.mInterval.Value = PlaylistServiceConfiguration.Instance.TargetPoller_EventPollingFrequency;
            // The +4 repeats the 24 versus 28 vertical offset between the box and the label set in
            // InitializeComponent.
            this.mMilliseconds.Top = mEventPolling.Top + 4;

        }

        private void mInterval_ValueChanged(object sender, EventArgs e)
        {
            // If neither radio button is checked, the new value is not stored anywhere.
            if (mEventPolling.Checked)
            {
                PlaylistServiceConfiguration.Instance.TargetPoller_EventPollingFrequency = (int)mInterval.Value;
            }
            else if (mIntervalPolling.Checked)
            {
                PlaylistServiceConfiguration.Instance.TargetPoller_IntervalPollingFrequency = (int)mInterval.Value;
            }
        }

        private void mIntervalPolling_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is the inverse of this button, so equality means the flag is stale.
            if (PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling == mIntervalPolling.Checked)
            {
                PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling = !mIntervalPolling.Checked;
            }

            if (!mIntervalPolling.Checked)
                return;
            this.mInterval.Top = mIntervalPolling.Top;
            this.mInterval.Value = PlaylistServiceConfiguration.Instance.TargetPoller_IntervalPollingFrequency;
            this.mMilliseconds.Top = mIntervalPolling.Top + 4;
        }

        private void mPollingPriority_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The case order follows the item list in InitializeComponent. Any other index,
            // including -1 when nothing is selected, falls back to Normal.
            switch (mPollingPriority.SelectedIndex)
            {
                case 0:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.Highest;
                    break;
                case 1:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.AboveNormal;
                    break;
                case 2:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.Normal;
                    break;
                case 3:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.BelowNormal;
                    break;
                case 4:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.Lowest;
                    break;
                default:
                    PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority = ThreadPriority.Normal;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mPollingGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mPollingPriority = new System.Windows.Forms.ComboBox();
            this.mMilliseconds = new System.Windows.Forms.Label();
            this.mInterval = new System.Windows.Forms.NumericUpDown();
            this.mIntervalPolling = new System.Windows.Forms.RadioButton();
            this.mEventPolling = new System.Windows.Forms.RadioButton();
            this.mPollingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // mPollingGroup
            // 
            this.mPollingGroup.Controls.Add(this.label1);
            this.mPollingGroup.Controls.Add(this.mPollingPriority);
            this.mPollingGroup.Controls.Add(this.mMilliseconds);
            this.mPollingGroup.Controls.Add(this.mInterval);
            this.mPollingGroup.Controls.Add(this.mIntervalPolling);
            this.mPollingGroup.Controls.Add(this.mEventPolling);
            this.mPollingGroup.Location = new System.Drawing.Point(3, 3);
            this.mPollingGroup.Name = "mPollingGroup";
            this.mPollingGroup.Padding = new System.Windows.Forms.Padding(8);
            this.mPollingGroup.Size = new System.Drawing.Size(418, 115);
            this.mPollingGroup.TabIndex = 0;
            this.mPollingGroup.TabStop = false;
            this.mPollingGroup.Text = "Polling Mechanism";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Thread Priority:";
            // 
            // mPollingPriority
            // 
            this.mPollingPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mPollingPriority.FormattingEnabled = true;
            this.mPollingPriority.Items.AddRange(new object[] {
            "Highest",
            "Above Normal",
            "Normal",
            "Below Normal",
            "Lowest"});
            this.mPollingPriority.Location = new System.Drawing.Point(120, 78);
            this.mPollingPriority.Name = "mPollingPriority";
            this.mPollingPriority.Size = new System.Drawing.Size(121, 21);
            this.mPollingPriority.TabIndex = 4;
            this.mPollingPriority.SelectedIndexChanged += new System.EventHandler(this.mPollingPriority_SelectedIndexChanged);
            // 
            // mMilliseconds
            // 
            this.mMilliseconds.AutoSize = true;
            this.mMilliseconds.Location = new System.Drawing.Point(187, 28);
            this.mMilliseconds.Name = "mMilliseconds";
            this.mMilliseconds.Size = new System.Drawing.Size(63, 13);
            this.mMilliseconds.TabIndex = 3;
            this.mMilliseconds.Text = "milliseconds";
            // 
            // mInterval
            // 
            this.mInterval.Location = new System.Drawing.Point(120, 24);
            this.mInterval.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.mInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mInterval.Name = "mInterval";
            this.mInterval.Size = new System.Drawing.Size(61, 20);
            this.mInterval.TabIndex = 2;
            this.mInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mInterval.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.mInterval.ValueChanged += new System.EventHandler(this.mInterval_ValueChanged);
            // 
            // mIntervalPolling
            // 
            this.mIntervalPolling.AutoSize = true;
            this.mIntervalPolling.Location = new System.Drawing.Point(11, 47);
            this.mIntervalPolling.Name = "mIntervalPolling";
            this.mIntervalPolling.Size = new System.Drawing.Size(93, 17);
            this.mIntervalPolling.TabIndex = 1;
            this.mIntervalPolling.Text = "Interval Based";
            this.mIntervalPolling.UseVisualStyleBackColor = true;
            this.mIntervalPolling.CheckedChanged += new System.EventHandler(this.mIntervalPolling_CheckedChanged);
            // 
            // mEventPolling
            // 
            this.mEventPolling.AutoSize = true;
            this.mEventPolling.Checked = true;
            this.mEventPolling.Location = new System.Drawing.Point(11, 24);
            this.mEventPolling.Name = "mEventPolling";
            this.mEventPolling.Size = new System.Drawing.Size(86, 17);
            this.mEventPolling.TabIndex = 0;
            this.mEventPolling.TabStop = true;
            this.mEventPolling.Text = "Event Based";
            this.mEventPolling.UseVisualStyleBackColor = true;
            this.mEventPolling.CheckedChanged += new System.EventHandler(this.mEventPolling_CheckedChanged);
            // 
            // ConfigDebugTargetPoller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPollingGroup);
            this.Name = "ConfigDebugTargetPoller";
            this.Size = new System.Drawing.Size(424, 144);
            this.mPollingGroup.ResumeLayout(false);
            this.mPollingGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mInterval)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
