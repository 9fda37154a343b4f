namespace iSQXClypsPlugin
{
    partial class XClypsBehaviorControl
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

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPauseAll = new System.Windows.Forms.RadioButton();
            this.rbPauseByAttribute = new System.Windows.Forms.RadioButton();
            this.cbEnablePause = new System.Windows.Forms.CheckBox();
            this.cbCueLoadedItems = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbCueLoadedItems);
            this.groupBox1.Controls.Add(this.rbPauseAll);
            this.groupBox1.Controls.Add(this.rbPauseByAttribute);
            this.groupBox1.Controls.Add(this.cbEnablePause);
            this.groupBox1.Location = new System.Drawing.Point(4, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 108);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "XClyps Playout Behavior";
            // 
            // rbPauseAll
            // 
            this.rbPauseAll.AutoSize = true;
            this.rbPauseAll.Location = new System.Drawing.Point(35, 63);
            this.rbPauseAll.Name = "rbPauseAll";
            this.rbPauseAll.Size = new System.Drawing.Size(58, 17);
            this.rbPauseAll.TabIndex = 3;
            this.rbPauseAll.TabStop = true;
            this.rbPauseAll.Text = "Always";
            this.rbPauseAll.UseVisualStyleBackColor = true;
            // 
            // rbPauseByAttribute
            // 
            this.rbPauseByAttribute.AutoSize = true;
            this.rbPauseByAttribute.Location = new System.Drawing.Point(35, 42);
            this.rbPauseByAttribute.Name = "rbPauseByAttribute";
            this.rbPauseByAttribute.Size = new System.Drawing.Size(281, 17);
            this.rbPauseByAttribute.TabIndex = 2;
            this.rbPauseByAttribute.TabStop = true;
            this.rbPauseByAttribute.Text = "Only if Group has \"Show first frame on cue\" is enabled";
            this.rbPauseByAttribute.UseVisualStyleBackColor = true;
            // 
            // cbEnablePause
            // 
            this.cbEnablePause.AutoSize = true;
            this.cbEnablePause.Location = new System.Drawing.Point(20, 19);
            this.cbEnablePause.Name = "cbEnablePause";
            this.cbEnablePause.Size = new System.Drawing.Size(119, 17);
            this.cbEnablePause.TabIndex = 1;
            this.cbEnablePause.Text = "Pause on first frame";
            this.cbEnablePause.UseVisualStyleBackColor = true;
            this.cbEnablePause.CheckedChanged += new System.EventHandler(this.cbEnablePause_CheckedChanged);
            // 
            // cbCueLoadedItems
            // 
            this.cbCueLoadedItems.AutoSize = true;
            this.cbCueLoadedItems.Location = new System.Drawing.Point(20, 86);
            this.cbCueLoadedItems.Name = "cbCueLoadedItems";
            this.cbCueLoadedItems.Size = new System.Drawing.Size(329, 17);
            this.cbCueLoadedItems.TabIndex = 4;
            this.cbCueLoadedItems.Text = "Legacy Mode (Auto-Cue loaded items to output if channel is idle)";
            this.cbCueLoadedItems.UseVisualStyleBackColor = true;
            this.cbCueLoadedItems.CheckedChanged += new System.EventHandler(this.cbCueLoadedItems_CheckedChanged);
            // 
            // XClypsBehaviorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "XClypsBehaviorControl";
            this.Size = new System.Drawing.Size(385, 124);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbPauseAll;
        private System.Windows.Forms.RadioButton rbPauseByAttribute;
        private System.Windows.Forms.CheckBox cbEnablePause;
        private System.Windows.Forms.CheckBox cbCueLoadedItems;
    }
}
