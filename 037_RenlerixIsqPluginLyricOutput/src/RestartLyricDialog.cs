/*
 * Shows a countdown dialog that restarts by default, where the caller reads RestartLyricResult
 * after the form closes. The constructor starts a one-second timer that advances a progress bar,
 * and reaching the end counts as a restart. The two buttons stop the timer and close early with a
 * chosen result.
 */
using System;
using System.Windows.Forms;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    public class RestartLyricDialog : Form
    {
        private bool mRestartLyricResult;
        private Timer mCountdownTimer;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Button btnDNRLyric;
        private Button btnRestartNow;
        private Label label2;
        private ProgressBar progressBarLyric;
        private Label lblCountdown;

        public RestartLyricDialog(int attemptNumber, int countdownSeconds)
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which assigns the base title that this line
            // extends.
            this.Text += " (Attempt " + attemptNumber + ")";
            mRestartLyricResult = false;
            progressBarLyric.Maximum = countdownSeconds;
            progressBarLyric.Value = 0;
            // Each tick is one second, so countdownSeconds of 10 closes the form after about ten
            // ticks.
            mCountdownTimer = new Timer();
            mCountdownTimer.Interval = 1000;
            mCountdownTimer.Enabled = true;
            mCountdownTimer.Tick += mCountdownTimer_Tick;
            mCountdownTimer.Start();
        }

        void mCountdownTimer_Tick(object sender, EventArgs e)
        {
            progressBarLyric.Value += 1;
            // With Maximum 10 after three ticks, this shows "7 Seconds".
            lblCountdown.Text = (progressBarLyric.Maximum - progressBarLyric.Value) + " Seconds";
            if (progressBarLyric.Value >= progressBarLyric.Maximum)
            {
                mCountdownTimer.Stop();
                // A countdown that runs out with no click counts as consent to restart.
                mRestartLyricResult = true;
                Close();
            }
        }

        public bool RestartLyricResult
        {
            get
            {
                return mRestartLyricResult;
            }
        }

        private void btnDNRLyric_Click(object sender, EventArgs e)
        {
            // Stopping the timer first keeps a later tick from overwriting the false result with
            // true.
            mCountdownTimer.Stop();
            mRestartLyricResult = false;
            Close();
        }

        private void btnRestartNow_Click(object sender, EventArgs e)
        {
            mCountdownTimer.Stop();
            mRestartLyricResult = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This creates the controls and wires both buttons' Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnDNRLyric = new System.Windows.Forms.Button();
            this.btnRestartNow = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBarLyric = new System.Windows.Forms.ProgressBar();
            this.lblCountdown = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(311, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "Lyric does not appear to be running, iSQ Servce will attempt to\r\nrestart Lyric.  To cancel this operation click the \"Do Not Restart\"\r\nbutton below.\r\n";
            // 
            // btnDNRLyric
            // 
            this.btnDNRLyric.Location = new System.Drawing.Point(15, 113);
            this.btnDNRLyric.Name = "btnDNRLyric";
            this.btnDNRLyric.Size = new System.Drawing.Size(97, 23);
            this.btnDNRLyric.TabIndex = 1;
            this.btnDNRLyric.Text = "Do Not Restart";
            this.btnDNRLyric.UseVisualStyleBackColor = true;
            this.btnDNRLyric.Click += new System.EventHandler(this.btnDNRLyric_Click);
            // 
            // btnRestartNow
            // 
            this.btnRestartNow.Location = new System.Drawing.Point(226, 113);
            this.btnRestartNow.Name = "btnRestartNow";
            this.btnRestartNow.Size = new System.Drawing.Size(97, 23);
            this.btnRestartNow.TabIndex = 2;
            this.btnRestartNow.Text = "Restart Now";
            this.btnRestartNow.UseVisualStyleBackColor = true;
            this.btnRestartNow.Click += new System.EventHandler(this.btnRestartNow_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Lyric will restart in";
            // 
            // progressBarLyric
            // 
            this.progressBarLyric.Location = new System.Drawing.Point(15, 78);
            this.progressBarLyric.Name = "progressBarLyric";
            this.progressBarLyric.Size = new System.Drawing.Size(308, 23);
            this.progressBarLyric.TabIndex = 4;
            // 
            // lblCountdown
            // 
            this.lblCountdown.AutoSize = true;
            this.lblCountdown.Location = new System.Drawing.Point(107, 57);
            this.lblCountdown.Name = "lblCountdown";
            this.lblCountdown.Size = new System.Drawing.Size(58, 13);
            this.lblCountdown.TabIndex = 5;
            this.lblCountdown.Text = "0 Seconds";
            // 
            // RestartLyricDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 148);
            this.Controls.Add(this.lblCountdown);
            this.Controls.Add(this.progressBarLyric);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnRestartNow);
            this.Controls.Add(this.btnDNRLyric);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestartLyricDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iSQ - Lyric Crash Recovery";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
