namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
	partial class GeneralControl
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
			this.mTransitionsEffects = new System.Windows.Forms.Button();
			this.mClearClipOnStop = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.mLyricPollInterval = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.mKillLyricOnStart = new System.Windows.Forms.CheckBox();
			this.mShowLyricUI = new System.Windows.Forms.Button();
			this.mLyricActions = new System.Windows.Forms.Label();
			this.mInstructions = new System.Windows.Forms.Label();
			this.mBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mLyricPollInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// mBody
			// 
			this.mBody.Controls.Add(this.mLyricActions);
			this.mBody.Controls.Add(this.mInstructions);
			this.mBody.Controls.Add(this.mShowLyricUI);
			this.mBody.Controls.Add(this.mKillLyricOnStart);
			this.mBody.Controls.Add(this.mTransitionsEffects);
			this.mBody.Controls.Add(this.label2);
			this.mBody.Controls.Add(this.mClearClipOnStop);
			this.mBody.Controls.Add(this.mLyricPollInterval);
			this.mBody.Controls.Add(this.label3);
			this.mBody.Size = new System.Drawing.Size(470, 392);
			// 
			// mTransitionsEffects
			// 
			this.mTransitionsEffects.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.mTransitionsEffects.Location = new System.Drawing.Point(131, 184);
			this.mTransitionsEffects.Name = "mTransitionsEffects";
			this.mTransitionsEffects.Size = new System.Drawing.Size(130, 23);
			this.mTransitionsEffects.TabIndex = 15;
			this.mTransitionsEffects.Text = "Transitions / Effects";
			this.mTransitionsEffects.UseVisualStyleBackColor = true;
			this.mTransitionsEffects.Click += new System.EventHandler(this.mTransitionsEffects_Click);
			// 
			// mClearClipOnStop
			// 
			this.mClearClipOnStop.AutoSize = true;
			this.mClearClipOnStop.Location = new System.Drawing.Point(16, 65);
			this.mClearClipOnStop.Name = "mClearClipOnStop";
			this.mClearClipOnStop.Size = new System.Drawing.Size(110, 17);
			this.mClearClipOnStop.TabIndex = 13;
			this.mClearClipOnStop.Text = "Clear Clip on Stop";
			this.mClearClipOnStop.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(198, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "milliseconds";
			// 
			// mLyricPollInterval
			// 
			this.mLyricPollInterval.Location = new System.Drawing.Point(131, 110);
			this.mLyricPollInterval.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.mLyricPollInterval.Name = "mLyricPollInterval";
			this.mLyricPollInterval.Size = new System.Drawing.Size(61, 20);
			this.mLyricPollInterval.TabIndex = 11;
			this.mLyricPollInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.mLyricPollInterval.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Lyric Poll Interval:";
			// 
			// mKillLyricOnStart
			// 
			this.mKillLyricOnStart.AutoSize = true;
			this.mKillLyricOnStart.Location = new System.Drawing.Point(16, 42);
			this.mKillLyricOnStart.Margin = new System.Windows.Forms.Padding(16, 16, 3, 3);
			this.mKillLyricOnStart.Name = "mKillLyricOnStart";
			this.mKillLyricOnStart.Size = new System.Drawing.Size(161, 17);
			this.mKillLyricOnStart.TabIndex = 9;
			this.mKillLyricOnStart.Text = "Close Lyric on Plugin Startup";
			this.mKillLyricOnStart.UseVisualStyleBackColor = true;
			// 
			// mShowLyricUI
			// 
			this.mShowLyricUI.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.mShowLyricUI.Location = new System.Drawing.Point(131, 155);
			this.mShowLyricUI.Name = "mShowLyricUI";
			this.mShowLyricUI.Size = new System.Drawing.Size(130, 23);
			this.mShowLyricUI.TabIndex = 16;
			this.mShowLyricUI.Text = "&Show User Interface";
			this.mShowLyricUI.UseVisualStyleBackColor = true;
			this.mShowLyricUI.Click += new System.EventHandler(this.mShowLyricUI_Click);
			// 
			// mLyricActions
			// 
			this.mLyricActions.AutoSize = true;
			this.mLyricActions.Location = new System.Drawing.Point(13, 160);
			this.mLyricActions.Name = "mLyricActions";
			this.mLyricActions.Size = new System.Drawing.Size(70, 13);
			this.mLyricActions.TabIndex = 17;
			this.mLyricActions.Text = "Lyric Actions:";
			// 
			// mInstructions
			// 
			this.mInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mInstructions.Location = new System.Drawing.Point(0, 0);
			this.mInstructions.Name = "mInstructions";
			this.mInstructions.Size = new System.Drawing.Size(470, 26);
			this.mInstructions.TabIndex = 9;
			this.mInstructions.Text = "These options will allow customization of general Lyric and iSQ features.  Any changes made may require a restart of the iSQ Service in order to take effect.";
			// 
			// GeneralControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GeneralControl";
			this.Size = new System.Drawing.Size(486, 421);
			this.mBody.ResumeLayout(false);
			this.mBody.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mLyricPollInterval)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button mTransitionsEffects;
		private System.Windows.Forms.CheckBox mClearClipOnStop;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown mLyricPollInterval;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox mKillLyricOnStart;
		private System.Windows.Forms.Button mShowLyricUI;
		private System.Windows.Forms.Label mInstructions;
		private System.Windows.Forms.Label mLyricActions;
	}
}
