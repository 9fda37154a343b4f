/*
 * A WinForms user control edits two TCP port numbers, one per channel, and persists them in a
 * settings file under the application's Plugins folder, beneath a plugin key and a "TCPSettings"
 * subkey. LoadConfig fills the two edit boxes and the port array from stored values or defaults.
 * SaveConfig parses the boxes back into that array and writes it out. Ports hands out the array
 * itself, so callers see values changed by later load or save calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
//needed for sqx settings file editing
using Star.SettingsXpress;



namespace iSQXClypsPlugin
{
    /// <summary>
    /// TCPConfigControl allows users to configure the iSQXClypsPlugin for input
    /// </summary>
    public class TCPConfigControl : UserControl
    {
        /// <summary>
        /// Index 0 holds channel 1's port and index 1 holds channel 2's; both stay zero until
        /// LoadConfig or SaveConfig runs.
        /// </summary>
        private int[] mPortNums;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox connectionGroupBox;
        private System.Windows.Forms.Label port2Label;
        private System.Windows.Forms.Label channel2Label;
        private System.Windows.Forms.Label channel1Label;
        private System.Windows.Forms.Label connectionDescriptionLabel;
        private System.Windows.Forms.Label port1Label;
        private Renlerix.Utility.NumEdit port1NumEdit;
        private Renlerix.Utility.NumEdit port2NumEdit;
        
        public readonly string sConfigFilePath = Application.StartupPath + "\\Plugins\\iSQXClypsPlugin" +".cfg";
        public readonly string sPluginKeyName = "XClypsOutputPlugin";


        public TCPConfigControl()
		{
            //port array for 2 channels
            mPortNums = new int[2];

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.port2Label = new System.Windows.Forms.Label();
            this.channel2Label = new System.Windows.Forms.Label();
            this.channel1Label = new System.Windows.Forms.Label();
            this.connectionDescriptionLabel = new System.Windows.Forms.Label();
            this.port1Label = new System.Windows.Forms.Label();
            this.port1NumEdit = new Renlerix.Utility.NumEdit();
            this.port2NumEdit = new Renlerix.Utility.NumEdit();
            this.connectionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Controls.Add(this.port2Label);
            this.connectionGroupBox.Controls.Add(this.channel2Label);
            this.connectionGroupBox.Controls.Add(this.channel1Label);
            this.connectionGroupBox.Controls.Add(this.connectionDescriptionLabel);
            this.connectionGroupBox.Controls.Add(this.port1Label);
            this.connectionGroupBox.Controls.Add(this.port1NumEdit);
            this.connectionGroupBox.Controls.Add(this.port2NumEdit);
            this.connectionGroupBox.Location = new System.Drawing.Point(4, 3);
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.Size = new System.Drawing.Size(279, 148);
            this.connectionGroupBox.TabIndex = 1;
            this.connectionGroupBox.TabStop = false;
            this.connectionGroupBox.Text = "XClyps Connection Settings";
            // 
            // port2Label
            // 
            this.port2Label.AutoSize = true;
            this.port2Label.Location = new System.Drawing.Point(38, 117);
            this.port2Label.Name = "port2Label";
            this.port2Label.Size = new System.Drawing.Size(69, 13);
            this.port2Label.TabIndex = 5;
            this.port2Label.Text = "Port Number:";
            // 
            // channel2Label
            // 
            this.channel2Label.AutoSize = true;
            this.channel2Label.Location = new System.Drawing.Point(14, 94);
            this.channel2Label.Name = "channel2Label";
            this.channel2Label.Size = new System.Drawing.Size(55, 13);
            this.channel2Label.TabIndex = 4;
            this.channel2Label.Text = "Channel 2";
            // 
            // channel1Label
            // 
            this.channel1Label.AutoSize = true;
            this.channel1Label.Location = new System.Drawing.Point(14, 44);
            this.channel1Label.Name = "channel1Label";
            this.channel1Label.Size = new System.Drawing.Size(55, 13);
            this.channel1Label.TabIndex = 1;
            this.channel1Label.Text = "Channel 1";
            // 
            // connectionDescriptionLabel
            // 
            this.connectionDescriptionLabel.AutoSize = true;
            this.connectionDescriptionLabel.Location = new System.Drawing.Point(14, 20);
            this.connectionDescriptionLabel.Name = "connectionDescriptionLabel";
            this.connectionDescriptionLabel.Size = new System.Drawing.Size(183, 13);
            this.connectionDescriptionLabel.TabIndex = 0;
            this.connectionDescriptionLabel.Text = "Set the port number for each channel";
            // 
            // port1Label
            // 
            this.port1Label.AutoSize = true;
            this.port1Label.Location = new System.Drawing.Point(38, 67);
            this.port1Label.Name = "port1Label";
            this.port1Label.Size = new System.Drawing.Size(69, 13);
            this.port1Label.TabIndex = 2;
            this.port1Label.Text = "Port Number:";
            // 
            // port1NumEdit
            // 
            this.port1NumEdit.InputType = Renlerix.Utility.NumEdit.NumEditType.AnyInt;
            this.port1NumEdit.Location = new System.Drawing.Point(128, 63);
            this.port1NumEdit.Name = "port1NumEdit";
            this.port1NumEdit.Size = new System.Drawing.Size(75, 20);
            this.port1NumEdit.TabIndex = 3;
            // 
            // port2NumEdit
            // 
            this.port2NumEdit.InputType = Renlerix.Utility.NumEdit.NumEditType.AnyInt;
            this.port2NumEdit.Location = new System.Drawing.Point(128, 113);
            this.port2NumEdit.Name = "port2NumEdit";
            this.port2NumEdit.Size = new System.Drawing.Size(75, 20);
            this.port2NumEdit.TabIndex = 3;
            // 
            // TCPConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.connectionGroupBox);
            this.Name = "TCPConfigControl";
            this.Size = new System.Drawing.Size(286, 155);
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Array of the Port numbers
        /// </summary>
        public int[] Ports
        {
            get
            {
                return mPortNums;
            }

        }

        /// <summary>
        /// writes the current configuration to the settings file
        /// </summary>
        public void SaveConfig()
        {
            // SaveConfig and LoadConfig use the same file path, key name and subkey, so saved
            // values are the ones loaded back.
            SettingsFile.Create(sConfigFilePath);
            SettingsKey pluginTypeKey = SettingsFile.Settings.CreateSubKey(sPluginKeyName);
            SettingsKey key = pluginTypeKey.CreateSubKey("TCPSettings");
            
            try
            {
                // A failed parse skips the rest of the block, so a bad channel 1 text leaves both
                // ports unchanged, while a bad channel 2 text still updates channel 1.
                mPortNums[0] = int.Parse(port1NumEdit.Text);
                mPortNums[1] = int.Parse(port2NumEdit.Text);
            }
            catch (Exception)
            {
            }

            // The stored values come from the array, not the text boxes, so unparseable input
            // keeps the previous ports.
            key.StoreSetting("Port1", mPortNums[0].ToString());
            key.StoreSetting("Port2", mPortNums[1].ToString());
            SettingsFile.Update();
        }

        /// <summary>
        /// reads the configuration from the settings file
        /// </summary>
        public void LoadConfig()
        {
            SettingsFile.Create(sConfigFilePath);
            SettingsKey pluginTypeKey = SettingsFile.Settings.CreateSubKey(sPluginKeyName);
            SettingsKey key = pluginTypeKey.CreateSubKey("TCPSettings");

            // Missing settings fall back to 49513 and 49514; unlike in SaveConfig, a non-numeric
            // stored value makes int.Parse throw out of LoadConfig.
            port1NumEdit.Text = key.GetSetting("Port1", "49513");
            mPortNums[0] = int.Parse(port1NumEdit.Text);

            port2NumEdit.Text = key.GetSetting("Port2", "49514");
            mPortNums[1] = int.Parse(port2NumEdit.Text);
        }

    }
}
