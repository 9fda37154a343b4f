/*
 * Shows a fixed-size about window with an embedded splash image as its background and the product
 * version painted over it. The version label stays hidden and only lends its text, font and
 * position to OnPaint, which draws that text in white.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Renlerix.Isq.Service
{
    public class AboutDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblVersion;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Gainsboro;
            this.lblVersion.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersion.Location = new System.Drawing.Point(5, 334);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(45, 13);
            this.lblVersion.TabIndex = 10;
            this.lblVersion.Text = "Version:";
            this.lblVersion.Visible = false;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Renlerix.Isq.Service.Properties.Resources.SplashScreen2008;
            this.ClientSize = new System.Drawing.Size(500, 351);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " About iSQ Service";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public AboutDialog()
        {
            InitializeComponent();
            this.lblVersion.Text = "Version: " + Application.ProductVersion;
        }

        protected override void OnPaint(PaintEventArgs e)   
        {
            base.OnPaint(e);  
            // Drawn after base.OnPaint so the text lands on top of the background image; the label
            // itself is invisible, so this is the only place the version appears.
            e.Graphics.DrawString(lblVersion.Text, lblVersion.Font, Brushes.White, (float)lblVersion.Location.X, (float)lblVersion.Location.Y);
        }
    }
}
