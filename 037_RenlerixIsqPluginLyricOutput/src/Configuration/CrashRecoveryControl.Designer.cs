using System;
using System.Windows.Forms;
using System.Drawing;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Target.Lyric.Elements;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    partial class CrashRecoveryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrashRecoveryControl));
            this.mAutoRestartLyric = new System.Windows.Forms.CheckBox();
            this.mLyricRestartInterval = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.mLyricRestartGraceTime = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.mLyricRestartDelay = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.mLyricRestartAttempts = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.mCrashRecoveryPanel = new System.Windows.Forms.Panel();
            this.mInstructions = new System.Windows.Forms.Label();
            this.mCrashRecoveryGroup = new System.Windows.Forms.GroupBox();
            this.mBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartGraceTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartAttempts)).BeginInit();
            this.mCrashRecoveryPanel.SuspendLayout();
            this.mCrashRecoveryGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBody
            // 
            this.mBody.Controls.Add(this.mInstructions);
            this.mBody.Controls.Add(this.mAutoRestartLyric);
            this.mBody.Controls.Add(this.mCrashRecoveryGroup);
            this.mBody.Size = new System.Drawing.Size(470, 392);
            // 
            // mAutoRestartLyric
            // 
            this.mAutoRestartLyric.AutoSize = true;
            this.mAutoRestartLyric.Location = new System.Drawing.Point(16, 55);
            this.mAutoRestartLyric.Margin = new System.Windows.Forms.Padding(16, 16, 3, 3);
            this.mAutoRestartLyric.Name = "mAutoRestartLyric";
            this.mAutoRestartLyric.Size = new System.Drawing.Size(138, 17);
            this.mAutoRestartLyric.TabIndex = 14;
            this.mAutoRestartLyric.Text = "Enable Crash Recovery";
            this.mAutoRestartLyric.UseVisualStyleBackColor = true;
            this.mAutoRestartLyric.CheckedChanged += new System.EventHandler(this.mAutoRestartLyric_CheckedChanged);
            // 
            // mLyricRestartInterval
            // 
            this.mLyricRestartInterval.Location = new System.Drawing.Point(127, 79);
            this.mLyricRestartInterval.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.mLyricRestartInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mLyricRestartInterval.Name = "mLyricRestartInterval";
            this.mLyricRestartInterval.Size = new System.Drawing.Size(51, 20);
            this.mLyricRestartInterval.TabIndex = 24;
            this.mLyricRestartInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mLyricRestartInterval.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(184, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "seconds";
            // 
            // mLyricRestartGraceTime
            // 
            this.mLyricRestartGraceTime.Location = new System.Drawing.Point(127, 53);
            this.mLyricRestartGraceTime.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.mLyricRestartGraceTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mLyricRestartGraceTime.Name = "mLyricRestartGraceTime";
            this.mLyricRestartGraceTime.Size = new System.Drawing.Size(51, 20);
            this.mLyricRestartGraceTime.TabIndex = 21;
            this.mLyricRestartGraceTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mLyricRestartGraceTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(184, 55);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "seconds";
            // 
            // mLyricRestartDelay
            // 
            this.mLyricRestartDelay.Location = new System.Drawing.Point(127, 27);
            this.mLyricRestartDelay.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.mLyricRestartDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mLyricRestartDelay.Name = "mLyricRestartDelay";
            this.mLyricRestartDelay.Size = new System.Drawing.Size(51, 20);
            this.mLyricRestartDelay.TabIndex = 18;
            this.mLyricRestartDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mLyricRestartDelay.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(184, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "seconds";
            // 
            // mLyricRestartAttempts
            // 
            this.mLyricRestartAttempts.Location = new System.Drawing.Point(127, 1);
            this.mLyricRestartAttempts.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mLyricRestartAttempts.Name = "mLyricRestartAttempts";
            this.mLyricRestartAttempts.Size = new System.Drawing.Size(51, 20);
            this.mLyricRestartAttempts.TabIndex = 16;
            this.mLyricRestartAttempts.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mLyricRestartAttempts.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 3);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Retry Attempts: ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 81);
            this.label11.Margin = new System.Windows.Forms.Padding(3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 13);
            this.label11.TabIndex = 23;
            this.label11.Text = "Poll Interval:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 29);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Restart Delay:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 55);
            this.label9.Margin = new System.Windows.Forms.Padding(3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Grace Timeout:";
            // 
            // mCrashRecoveryPanel
            // 
            this.mCrashRecoveryPanel.Controls.Add(this.label5);
            this.mCrashRecoveryPanel.Controls.Add(this.label9);
            this.mCrashRecoveryPanel.Controls.Add(this.label6);
            this.mCrashRecoveryPanel.Controls.Add(this.mLyricRestartInterval);
            this.mCrashRecoveryPanel.Controls.Add(this.label11);
            this.mCrashRecoveryPanel.Controls.Add(this.label7);
            this.mCrashRecoveryPanel.Controls.Add(this.mLyricRestartAttempts);
            this.mCrashRecoveryPanel.Controls.Add(this.mLyricRestartGraceTime);
            this.mCrashRecoveryPanel.Controls.Add(this.label10);
            this.mCrashRecoveryPanel.Controls.Add(this.label8);
            this.mCrashRecoveryPanel.Controls.Add(this.mLyricRestartDelay);
            this.mCrashRecoveryPanel.Enabled = false;
            this.mCrashRecoveryPanel.Location = new System.Drawing.Point(7, 23);
            this.mCrashRecoveryPanel.Name = "mCrashRecoveryPanel";
            this.mCrashRecoveryPanel.Size = new System.Drawing.Size(265, 104);
            this.mCrashRecoveryPanel.TabIndex = 26;
            // 
            // mInstructions
            // 
            this.mInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mInstructions.Location = new System.Drawing.Point(0, 0);
            this.mInstructions.Name = "mInstructions";
            this.mInstructions.Size = new System.Drawing.Size(470, 39);
            this.mInstructions.TabIndex = 14;
            this.mInstructions.Text = resources.GetString("mInstructions.Text");
            // 
            // mCrashRecoveryGroup
            // 
            this.mCrashRecoveryGroup.Controls.Add(this.mCrashRecoveryPanel);
            this.mCrashRecoveryGroup.Location = new System.Drawing.Point(9, 55);
            this.mCrashRecoveryGroup.Name = "mCrashRecoveryGroup";
            this.mCrashRecoveryGroup.Size = new System.Drawing.Size(450, 138);
            this.mCrashRecoveryGroup.TabIndex = 27;
            this.mCrashRecoveryGroup.TabStop = false;
            // 
            // CrashRecoveryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CrashRecoveryControl";
            this.Size = new System.Drawing.Size(486, 421);
            this.mBody.ResumeLayout(false);
            this.mBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartGraceTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLyricRestartAttempts)).EndInit();
            this.mCrashRecoveryPanel.ResumeLayout(false);
            this.mCrashRecoveryPanel.PerformLayout();
            this.mCrashRecoveryGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox mAutoRestartLyric;
        private System.Windows.Forms.NumericUpDown mLyricRestartInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown mLyricRestartGraceTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown mLyricRestartDelay;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown mLyricRestartAttempts;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel mCrashRecoveryPanel;
        private System.Windows.Forms.Label mInstructions;
        private System.Windows.Forms.GroupBox mCrashRecoveryGroup;
    }
}
