namespace Renlerix.Isq.Plugin.LyricOutput
{
    partial class EffectMapControl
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
            this.btnRemoveMap = new System.Windows.Forms.Button();
            this.cmbEffectOut = new System.Windows.Forms.ComboBox();
            this.cmbEffectIn = new System.Windows.Forms.ComboBox();
            this.cmbAlias = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbInDir = new System.Windows.Forms.ComboBox();
            this.cmbOutDir = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnRemoveMap
            // 
            this.btnRemoveMap.BackColor = System.Drawing.Color.IndianRed;
            this.btnRemoveMap.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnRemoveMap.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveMap.ForeColor = System.Drawing.Color.White;
            this.btnRemoveMap.Location = new System.Drawing.Point(511, 3);
            this.btnRemoveMap.Name = "btnRemoveMap";
            this.btnRemoveMap.Size = new System.Drawing.Size(19, 20);
            this.btnRemoveMap.TabIndex = 2;
            this.btnRemoveMap.Text = "X";
            this.btnRemoveMap.UseVisualStyleBackColor = false;
            this.btnRemoveMap.Click += new System.EventHandler(this.btnRemoveMap_Click);
            // 
            // cmbEffectOut
            // 
            this.cmbEffectOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbEffectOut.FormattingEnabled = true;
            this.cmbEffectOut.Items.AddRange(new object[] {
            "None",
            "Dissolve",
            "Hinge",
            "Page Turn",
            "Push",
            "Sqz-In",
            "Sqz-Out",
            "Wipe"});
            this.cmbEffectOut.Location = new System.Drawing.Point(328, 2);
            this.cmbEffectOut.Name = "cmbEffectOut";
            this.cmbEffectOut.Size = new System.Drawing.Size(93, 21);
            this.cmbEffectOut.TabIndex = 9;
            this.cmbEffectOut.SelectedIndexChanged += new System.EventHandler(this.cmbEffectOut_SelectedIndexChanged);
            // 
            // cmbEffectIn
            // 
            this.cmbEffectIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbEffectIn.FormattingEnabled = true;
            this.cmbEffectIn.Items.AddRange(new object[] {
            "None",
            "Dissolve",
            "Hinge",
            "Page Turn",
            "Push",
            "Sqz-In",
            "Sqz-Out",
            "Wipe"});
            this.cmbEffectIn.Location = new System.Drawing.Point(113, 3);
            this.cmbEffectIn.Name = "cmbEffectIn";
            this.cmbEffectIn.Size = new System.Drawing.Size(93, 21);
            this.cmbEffectIn.TabIndex = 8;
            this.cmbEffectIn.SelectedIndexChanged += new System.EventHandler(this.cmbEffectIn_SelectedIndexChanged);
            // 
            // cmbAlias
            // 
            this.cmbAlias.Enabled = false;
            this.cmbAlias.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbAlias.FormattingEnabled = true;
            this.cmbAlias.Items.AddRange(new object[] {
            "None",
            "Dissolve",
            "Hinge",
            "Page Turn",
            "Push",
            "Sqz-In",
            "Sqz-Out",
            "Wipe"});
            this.cmbAlias.Location = new System.Drawing.Point(3, 3);
            this.cmbAlias.Name = "cmbAlias";
            this.cmbAlias.Size = new System.Drawing.Size(93, 21);
            this.cmbAlias.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(92, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "--------";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(195, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "----------------------------->";
            // 
            // cmbInDir
            // 
            this.cmbInDir.FormattingEnabled = true;
            this.cmbInDir.Items.AddRange(new object[] {
            "N/A"});
            this.cmbInDir.Location = new System.Drawing.Point(209, 3);
            this.cmbInDir.Name = "cmbInDir";
            this.cmbInDir.Size = new System.Drawing.Size(85, 21);
            this.cmbInDir.TabIndex = 12;
            this.cmbInDir.SelectedIndexChanged += new System.EventHandler(this.cmbInDir_SelectedIndexChanged);
            // 
            // cmbOutDir
            // 
            this.cmbOutDir.FormattingEnabled = true;
            this.cmbOutDir.Items.AddRange(new object[] {
            "N/A"});
            this.cmbOutDir.Location = new System.Drawing.Point(424, 2);
            this.cmbOutDir.Name = "cmbOutDir";
            this.cmbOutDir.Size = new System.Drawing.Size(85, 21);
            this.cmbOutDir.TabIndex = 12;
            this.cmbOutDir.SelectedIndexChanged += new System.EventHandler(this.cmbOutDir_SelectedIndexChanged);
            // 
            // EffectMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.cmbOutDir);
            this.Controls.Add(this.cmbInDir);
            this.Controls.Add(this.cmbEffectOut);
            this.Controls.Add(this.cmbEffectIn);
            this.Controls.Add(this.cmbAlias);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnRemoveMap);
            this.Name = "EffectMapControl";
            this.Size = new System.Drawing.Size(530, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnRemoveMap;
        private System.Windows.Forms.ComboBox cmbEffectOut;
        private System.Windows.Forms.ComboBox cmbEffectIn;
        private System.Windows.Forms.ComboBox cmbAlias;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbInDir;
        private System.Windows.Forms.ComboBox cmbOutDir;
    }
}
