/*
 * Edits the service's general settings: three port numbers and several behaviour flags. Most of
 * these values live in the exe's own config appSettings, which LoadConfig reads and Save writes.
 * The two-stage-take flag instead goes through PlaylistServiceConfiguration.Instance. LoadConfig
 * adds each missing key with its default, rewrites unreadable booleans and then saves the whole
 * file, so merely constructing the control can change the config file. Save checks the port fields
 * first and writes nothing if any of them is not a number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Renlerix.Isq.Service
{
    using Renlerix.Isq.Utilities.Configuration;
    using Renlerix.Playlist.PlaylistService;
    using System.Configuration;

    public class ConfigGeneral : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTargetRegistryPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLocalServicePort;
        private System.Windows.Forms.TextBox txtCamioServicePort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkRetainAirItem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkUnpauseAll;
        private System.Windows.Forms.CheckBox chkUseDefaultEffects;
        private System.Windows.Forms.CheckBox chkTwoStageTake;

        public ConfigGeneral()
        {
            InitializeComponent();
            LoadConfig();
        }

        /// <summary>
        /// Stops at the first bad field, so each call shows at most one message.
        /// </summary>
        private bool VerifyFields()
        {
            if (!IsNumber(this.txtLocalServicePort.Text))
            {
                MessageBox.Show("Please enter a number in the Local Service Port field");               
                return false;
            }
            if (!IsNumber(this.txtCamioServicePort.Text))
            {
                MessageBox.Show("Please enter a number in the Camio Service Port field");                
                return false;
            }
            if (!IsNumber(this.txtTargetRegistryPort.Text))
            {
                MessageBox.Show("Please enter a number in the Target Registry Port field");
                return false;
            }
            return true;
        }        

        private bool IsEmpty(string str)
        {
            return str.Trim().Length == 0;
        }

        /// <summary>
        /// Accepts anything Convert.ToInt32 parses as an Int32, including a sign and surrounding
        /// whitespace. For example, "70000" and "-1" pass, while "5005a" and "99999999999" fail.
        /// </summary>
        private bool IsNumber(string val)
        {
            try
            {
                Convert.ToInt32(val);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private void WriteValue(string key, string value, Configuration config)
        {
            // Removing the key before adding it guarantees the entry holds only the new value.
            if (config.AppSettings.Settings[key] == null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else
            {
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value);
            }
        }

        public bool Save()
        {
            try
            {
                if (!VerifyFields())
                {
                    return false;
                }
                // ConfigurationUserLevel.None opens the application's own exe config rather than a
                // per-user file.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                WriteValue("LocalServicePort", this.txtLocalServicePort.Text, config);
                WriteValue("TargetRegistryPort", this.txtTargetRegistryPort.Text, config);
                // The dump folder is written as empty on every save, whatever was stored before.
                WriteValue("BMMLDumpFolder", String.Empty, config);
                // bool.ToString stores "True" or "False", which Convert.ToBoolean reads back in
                // LoadConfig.
                WriteValue("RetainAirItem", this.chkRetainAirItem.Checked.ToString(), config);
                WriteValue("CamioPort", this.txtCamioServicePort.Text, config);
                WriteValue("UnpauseAllItems", this.chkUnpauseAll.Checked.ToString(), config);
                WriteValue("UseDefaultEffects", this.chkUseDefaultEffects.Checked.ToString(), config);
                // This flag bypasses the config file and is assigned before config.Save, so it
                // stays set even if that save throws.
                PlaylistServiceConfiguration.Instance.IsTwoStageTakeEnabled = this.chkTwoStageTake.Checked;

                // The true argument forces the file to be written even when no entry is marked as
                // changed.
                config.Save(ConfigurationSaveMode.Modified, true);
                return true;
            }
            catch (ConfigurationErrorsException e)
            {
                // Only configuration errors are caught; any other exception reaches the caller.
                MessageBox.Show("Could not save the General Settings section because:\n" + e.Message);
                return false;
            }
        }

        public void Reload()
        {
            LoadConfig();
        }

        public void LoadConfig()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // The defaults are 5005 for both service ports and 10542 for Camio; GetConfigValue
            // also records a default in the config when its key is missing.
            this.txtLocalServicePort.Text = GetConfigValue("LocalServicePort", "5005", config);
            this.txtTargetRegistryPort.Text = GetConfigValue("TargetRegistryPort", "5005", config);
            this.txtCamioServicePort.Text = GetConfigValue("CamioPort", "10542", config);

            try
            {
                // A stored value other than "true" or "false" in any letter case throws
                // FormatException, and the catch resets both the checkbox and the stored value to
                // the default.
                this.chkRetainAirItem.Checked = Convert.ToBoolean(GetConfigValue("RetainAirItem", "true", config));
            }
            catch (FormatException)
            {
                this.chkRetainAirItem.Checked = true;
                this.WriteValue("RetainAirItem", "true", config);
            }

            this.chkTwoStageTake.Checked = PlaylistServiceConfiguration.Instance.IsTwoStageTakeEnabled;

            try
            {
                this.chkUnpauseAll.Checked = Convert.ToBoolean(GetConfigValue("UnpauseAllItems", "true", config));
            }
            catch (FormatException)
            {
                this.chkUnpauseAll.Checked = true;
                this.WriteValue("UnpauseAllItems", "true", config);
            }
                
            try
            {
                this.chkUseDefaultEffects.Checked = Convert.ToBoolean(GetConfigValue("UseDefaultEffects", "false", config));
            }
            catch (FormatException)
            {
                this.chkUseDefaultEffects.Checked = false;
                this.WriteValue("UseDefaultEffects", "false", config);
            }

            // Full mode writes every setting, including the defaults added above by GetConfigValue
            // or WriteValue.
            config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// Returns the stored value, or adds the default under the key and returns it; that
        /// addition reaches disk only when the caller saves the config.
        /// </summary>
        private string GetConfigValue(string key, string defaultValue, Configuration config)
        {
            if (config.AppSettings.Settings[key] != null)
            {
                return config.AppSettings.Settings[key].Value;
            }
            else
            {
                config.AppSettings.Settings.Add(key, defaultValue);
                return defaultValue;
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCamioServicePort = new System.Windows.Forms.TextBox();
            this.txtTargetRegistryPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLocalServicePort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkTwoStageTake = new System.Windows.Forms.CheckBox();
            this.chkUseDefaultEffects = new System.Windows.Forms.CheckBox();
            this.chkUnpauseAll = new System.Windows.Forms.CheckBox();
            this.chkRetainAirItem = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtCamioServicePort);
            this.groupBox1.Controls.Add(this.txtTargetRegistryPort);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtLocalServicePort);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 319);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General Settings";
            // 
            // txtCamioServicePort
            // 
            this.txtCamioServicePort.Location = new System.Drawing.Point(126, 89);
            this.txtCamioServicePort.Name = "txtCamioServicePort";
            this.txtCamioServicePort.Size = new System.Drawing.Size(80, 20);
            this.txtCamioServicePort.TabIndex = 1;
            // 
            // txtTargetRegistryPort
            // 
            this.txtTargetRegistryPort.Location = new System.Drawing.Point(126, 62);
            this.txtTargetRegistryPort.Name = "txtTargetRegistryPort";
            this.txtTargetRegistryPort.Size = new System.Drawing.Size(80, 20);
            this.txtTargetRegistryPort.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Camio Service Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Target Registry Port:";
            // 
            // txtLocalServicePort
            // 
            this.txtLocalServicePort.Location = new System.Drawing.Point(126, 36);
            this.txtLocalServicePort.Name = "txtLocalServicePort";
            this.txtLocalServicePort.Size = new System.Drawing.Size(80, 20);
            this.txtLocalServicePort.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Local Service Port:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkTwoStageTake);
            this.groupBox2.Controls.Add(this.chkUseDefaultEffects);
            this.groupBox2.Controls.Add(this.chkUnpauseAll);
            this.groupBox2.Controls.Add(this.chkRetainAirItem);
            this.groupBox2.Location = new System.Drawing.Point(6, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(408, 198);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Behavior";
            // 
            // chkTwoStageTake
            // 
            this.chkTwoStageTake.AutoSize = true;
            this.chkTwoStageTake.Location = new System.Drawing.Point(6, 86);
            this.chkTwoStageTake.Name = "chkTwoStageTake";
            this.chkTwoStageTake.Size = new System.Drawing.Size(118, 17);
            this.chkTwoStageTake.TabIndex = 6;
            this.chkTwoStageTake.Text = "Use two-stage take";
            this.chkTwoStageTake.UseVisualStyleBackColor = true;
            // 
            // chkUseDefaultEffects
            // 
            this.chkUseDefaultEffects.AutoSize = true;
            this.chkUseDefaultEffects.Location = new System.Drawing.Point(6, 63);
            this.chkUseDefaultEffects.Name = "chkUseDefaultEffects";
            this.chkUseDefaultEffects.Size = new System.Drawing.Size(206, 17);
            this.chkUseDefaultEffects.TabIndex = 5;
            this.chkUseDefaultEffects.Text = "Use Default Effects (Requires Restart)";
            this.chkUseDefaultEffects.UseVisualStyleBackColor = true;
            // 
            // chkUnpauseAll
            // 
            this.chkUnpauseAll.AutoSize = true;
            this.chkUnpauseAll.Location = new System.Drawing.Point(6, 41);
            this.chkUnpauseAll.Name = "chkUnpauseAll";
            this.chkUnpauseAll.Size = new System.Drawing.Size(146, 17);
            this.chkUnpauseAll.TabIndex = 4;
            this.chkUnpauseAll.Text = "Unpause Across All Items";
            this.chkUnpauseAll.UseVisualStyleBackColor = true;
            // 
            // chkRetainAirItem
            // 
            this.chkRetainAirItem.AutoSize = true;
            this.chkRetainAirItem.Location = new System.Drawing.Point(6, 19);
            this.chkRetainAirItem.Name = "chkRetainAirItem";
            this.chkRetainAirItem.Size = new System.Drawing.Size(205, 17);
            this.chkRetainAirItem.TabIndex = 3;
            this.chkRetainAirItem.Text = "Retain Playing Item (Requires Restart)";
            this.chkRetainAirItem.UseVisualStyleBackColor = true;
            // 
            // ConfigGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ConfigGeneral";
            this.Size = new System.Drawing.Size(426, 325);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
