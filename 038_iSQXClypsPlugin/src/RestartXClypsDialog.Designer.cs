using System;
namespace iSQXClypsPlugin
{
    partial class RestartXClypsDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.countDownLabel = new System.Windows.Forms.Label();
            this.countDownProgressBar = new System.Windows.Forms.ProgressBar();
            this.restartNowButton = new System.Windows.Forms.Button();
            this.doNotRestartButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(327, 41);
            this.label1.TabIndex = 0;
            this.label1.Text = "XClyps does not appear to be running, iSQ Service will attempt to  restart XClyps" +
                ". To cancel this operation click the \"Do Not Restart\" button below.";

            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "XClyps will restart in";
            // 
            // countDownLabel
            // 
            this.countDownLabel.AutoSize = true;
            this.countDownLabel.Location = new System.Drawing.Point(120, 70);
            this.countDownLabel.Name = "countDownLabel";
            this.countDownLabel.Size = new System.Drawing.Size(58, 13);
            this.countDownLabel.TabIndex = 2;
            this.countDownLabel.Text = "0 Seconds";
            // 
            // countDownProgressBar
            // 
            this.countDownProgressBar.Location = new System.Drawing.Point(15, 88);
            this.countDownProgressBar.Name = "countDownProgressBar";
            this.countDownProgressBar.Size = new System.Drawing.Size(308, 23);
            this.countDownProgressBar.TabIndex = 3;
            // 
            // restartNowButton
            // 
            this.restartNowButton.Location = new System.Drawing.Point(226, 117);
            this.restartNowButton.Name = "restartNowButton";
            this.restartNowButton.Size = new System.Drawing.Size(97, 23);
            this.restartNowButton.TabIndex = 5;
            this.restartNowButton.Text = "Restart Now";
            this.restartNowButton.UseVisualStyleBackColor = true;
            this.restartNowButton.Click += new System.EventHandler(this.restartNowButton_Click);
            // 
            // doNotRestartButton
            // 
            this.doNotRestartButton.Location = new System.Drawing.Point(15, 117);
            this.doNotRestartButton.Name = "doNotRestartButton";
            this.doNotRestartButton.Size = new System.Drawing.Size(97, 23);
            this.doNotRestartButton.TabIndex = 4;
            this.doNotRestartButton.Text = "Do Not Restart";
            this.doNotRestartButton.UseVisualStyleBackColor = true;
            this.doNotRestartButton.Click += new System.EventHandler(this.doNotRestartButton_Click);
            // 
            // RestartXClypsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 148);
            this.Controls.Add(this.restartNowButton);
            this.Controls.Add(this.doNotRestartButton);
            this.Controls.Add(this.countDownProgressBar);
            this.Controls.Add(this.countDownLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestartXClypsDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iSQ - XClyps Crash Recovery";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label countDownLabel;
        private System.Windows.Forms.ProgressBar countDownProgressBar;
        private System.Windows.Forms.Button restartNowButton;
        private System.Windows.Forms.Button doNotRestartButton;
    }
}
