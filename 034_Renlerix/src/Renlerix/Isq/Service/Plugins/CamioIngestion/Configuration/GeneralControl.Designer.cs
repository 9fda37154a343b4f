namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration
{
    partial class GeneralControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.delayEmptyRunningOrderUpdatesCheckBox = new System.Windows.Forms.CheckBox();
            this.delayTimeoutSpinner = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.delayEmptyRunningOrderUpdatesPanel = new System.Windows.Forms.Panel();
            this.mBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delayTimeoutSpinner)).BeginInit();
            this.delayEmptyRunningOrderUpdatesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBody
            // 
            this.mBody.Controls.Add(this.delayEmptyRunningOrderUpdatesPanel);
            this.mBody.Controls.Add(this.delayEmptyRunningOrderUpdatesCheckBox);
            // 
            // delayEmptyRunningOrderUpdatesCheckBox
            // 
            this.delayEmptyRunningOrderUpdatesCheckBox.AutoSize = true;
            this.delayEmptyRunningOrderUpdatesCheckBox.Location = new System.Drawing.Point(3, 3);
            this.delayEmptyRunningOrderUpdatesCheckBox.Name = "delayEmptyRunningOrderUpdatesCheckBox";
            this.delayEmptyRunningOrderUpdatesCheckBox.Size = new System.Drawing.Size(190, 17);
            this.delayEmptyRunningOrderUpdatesCheckBox.TabIndex = 1;
            this.delayEmptyRunningOrderUpdatesCheckBox.Text = "Delay empty running order updates";
            this.delayEmptyRunningOrderUpdatesCheckBox.UseVisualStyleBackColor = true;
            this.delayEmptyRunningOrderUpdatesCheckBox.CheckedChanged += new System.EventHandler(this.OnDelayEmptyRunningOrderUpdatesCheckedChanged);
            // 
            // delayTimeoutSpinner
            // 
            this.delayTimeoutSpinner.Location = new System.Drawing.Point(121, 14);
            this.delayTimeoutSpinner.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.delayTimeoutSpinner.Name = "delayTimeoutSpinner";
            this.delayTimeoutSpinner.Size = new System.Drawing.Size(67, 20);
            this.delayTimeoutSpinner.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(67, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Timeout:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(194, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "seconds.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // delayEmptyRunningOrderUpdatesPanel
            // 
            this.delayEmptyRunningOrderUpdatesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.delayEmptyRunningOrderUpdatesPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(220)))), ((int)(((byte)(204)))));
            this.delayEmptyRunningOrderUpdatesPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.delayEmptyRunningOrderUpdatesPanel.Controls.Add(this.delayTimeoutSpinner);
            this.delayEmptyRunningOrderUpdatesPanel.Controls.Add(this.label2);
            this.delayEmptyRunningOrderUpdatesPanel.Controls.Add(this.label1);
            this.delayEmptyRunningOrderUpdatesPanel.Location = new System.Drawing.Point(3, 26);
            this.delayEmptyRunningOrderUpdatesPanel.Name = "delayEmptyRunningOrderUpdatesPanel";
            this.delayEmptyRunningOrderUpdatesPanel.Size = new System.Drawing.Size(370, 50);
            this.delayEmptyRunningOrderUpdatesPanel.TabIndex = 5;
            // 
            // GeneralControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GeneralControl";
            this.mBody.ResumeLayout(false);
            this.mBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delayTimeoutSpinner)).EndInit();
            this.delayEmptyRunningOrderUpdatesPanel.ResumeLayout(false);
            this.delayEmptyRunningOrderUpdatesPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox delayEmptyRunningOrderUpdatesCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown delayTimeoutSpinner;
        private System.Windows.Forms.Panel delayEmptyRunningOrderUpdatesPanel;
    }
}
