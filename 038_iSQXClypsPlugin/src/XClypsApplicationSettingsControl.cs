/*
 * A Windows Forms settings panel edits how a companion application is started, closed and
 * restarted after a crash, and stores those choices in a config file under the program's startup
 * folder. The constructor builds the controls, loads stored values into them, then runs both
 * CheckedChanged handlers so the enabled states match the loaded checkboxes. The start, close and
 * path properties read the controls live. The four integer properties return cached fields, which
 * change only on a load or on a save that completes. A second small form lists response strings
 * and moves additions made on other threads onto its UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Star.SettingsXpress;
using System.Windows.Forms;

namespace iSQXClypsPlugin {
    public class XClypsApplicationSettingsControl : System.Windows.Forms.UserControl {
        #region Variables
        /// <summary>
        /// LoadConfig and SaveConfig both open this file and put every setting under the
        /// sPluginKeyName subkey.
        /// </summary>
        public readonly string sConfigFilePath = Application.StartupPath + @"\Plugins\iSQXClypsPlugin.cfg";
        public readonly string sPluginKeyName  = "XClypsOutputPlugin";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox recoveryGroupBox;
        private System.Windows.Forms.CheckBox enableRecoveryCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown pollIntervalNumeric;
        private System.Windows.Forms.NumericUpDown graceTimeNumeric;
        private System.Windows.Forms.NumericUpDown restartDelayNumeric;
        private System.Windows.Forms.NumericUpDown retryNumeric;
        private System.Windows.Forms.CheckBox cbStartXClyps;
        private System.Windows.Forms.Label lblXClypsPath;
        private System.Windows.Forms.Button btnXClypsAppPath;
        private System.Windows.Forms.TextBox txtXClypsAppPath;
        private System.Windows.Forms.CheckBox cbCloseXClyps;

        private bool mRestartXClyps;
        /// <summary>
        /// These cached copies change only in LoadConfig and in a SaveConfig that completes, so
        /// unsaved edits in the numeric boxes are not visible through the properties.
        /// </summary>
        private int mRetries;
        private int mRestartDelay;
        private int mGracePeriod;
        private int mPollInterval;
        #endregion

        #region Attributes
        public string XClypsPath {
            get { return this.txtXClypsAppPath.Text; }
        }

        /// <summary>
        /// A checked box with an empty path gives false, the same value SaveConfig stores for
        /// StartXClyps in that case.
        /// </summary>
        public bool StartXClyps {
            get { return (this.cbStartXClyps.Checked && this.txtXClypsAppPath.Text != System.String.Empty); }
        }

        public bool CloseXClypsOnShutdown {
            get { return (this.cbCloseXClyps.Checked); }
        }

        /// <summary>
        /// All three conditions must hold, so a checked recovery box with start unchecked yields
        /// false, even though SaveConfig still stores Restart as true.
        /// </summary>
        public bool RestartXClypsOnCrash {
            get { return (this.cbStartXClyps.Checked && this.txtXClypsAppPath.Text != System.String.Empty && this.enableRecoveryCheckBox.Checked); }
        }
        public int Retries {
            get { return (this.mRetries); }
        }

        public int RestartDelay {
            get { return (this.mRestartDelay); }
        }

        public int GracePeriod {
            get { return (this.mGracePeriod); }
        }

        public int PollInterval {
            get { return (this.mPollInterval); }
        }
        #endregion

        public XClypsApplicationSettingsControl() {
            //
            // Initializes the component displayed by the Control.
            //
            InitializeComponent();

            //
            // Load the stored settings
            //
            LoadConfig();
            // Setting Checked in LoadConfig raises CheckedChanged only when the value actually
            // changes. A loaded false on an already unchecked box raises nothing, so these direct
            // calls are what apply the enabled states. Start comes first because it sets
            // enableRecoveryCheckBox.Enabled, which the recovery handler reads.
            this.cbStartXClyps_CheckedChanged(this, new System.EventArgs());
            this.enableRecoveryCheckBox_CheckedChanged(this, new System.EventArgs());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.recoveryGroupBox = new System.Windows.Forms.GroupBox();
            this.cbStartXClyps = new System.Windows.Forms.CheckBox();
            this.lblXClypsPath = new System.Windows.Forms.Label();
            this.btnXClypsAppPath = new System.Windows.Forms.Button();
            this.txtXClypsAppPath = new System.Windows.Forms.TextBox();
            this.pollIntervalNumeric = new System.Windows.Forms.NumericUpDown();
            this.graceTimeNumeric = new System.Windows.Forms.NumericUpDown();
            this.restartDelayNumeric = new System.Windows.Forms.NumericUpDown();
            this.retryNumeric = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.enableRecoveryCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCloseXClyps = new System.Windows.Forms.CheckBox();
            this.recoveryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollIntervalNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceTimeNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartDelayNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retryNumeric)).BeginInit();
            this.SuspendLayout();
            //
            // recoveryGroupBox
            //
            this.recoveryGroupBox.Controls.Add(this.cbCloseXClyps);
            this.recoveryGroupBox.Controls.Add(this.cbStartXClyps);
            this.recoveryGroupBox.Controls.Add(this.lblXClypsPath);
            this.recoveryGroupBox.Controls.Add(this.btnXClypsAppPath);
            this.recoveryGroupBox.Controls.Add(this.txtXClypsAppPath);
            this.recoveryGroupBox.Controls.Add(this.pollIntervalNumeric);
            this.recoveryGroupBox.Controls.Add(this.graceTimeNumeric);
            this.recoveryGroupBox.Controls.Add(this.restartDelayNumeric);
            this.recoveryGroupBox.Controls.Add(this.retryNumeric);
            this.recoveryGroupBox.Controls.Add(this.label5);
            this.recoveryGroupBox.Controls.Add(this.label4);
            this.recoveryGroupBox.Controls.Add(this.label3);
            this.recoveryGroupBox.Controls.Add(this.label2);
            this.recoveryGroupBox.Controls.Add(this.enableRecoveryCheckBox);
            this.recoveryGroupBox.Controls.Add(this.label1);
            this.recoveryGroupBox.Location = new System.Drawing.Point(4, 5);
            this.recoveryGroupBox.Name = "recoveryGroupBox";
            this.recoveryGroupBox.Size = new System.Drawing.Size(376, 240);
            this.recoveryGroupBox.TabIndex = 0;
            this.recoveryGroupBox.TabStop = false;
            this.recoveryGroupBox.Text = "XClyps Application Settings";
            //
            // cbStartXClyps
            //
            this.cbStartXClyps.AutoSize = true;
            this.cbStartXClyps.Location = new System.Drawing.Point(7, 64);
            this.cbStartXClyps.Name = "cbStartXClyps";
            this.cbStartXClyps.Size = new System.Drawing.Size(148, 17);
            this.cbStartXClyps.TabIndex = 13;
            this.cbStartXClyps.Text = "Start XClyps Automatically";
            this.cbStartXClyps.UseVisualStyleBackColor = true;
            this.cbStartXClyps.CheckedChanged += new System.EventHandler(this.cbStartXClyps_CheckedChanged);
            //
            // lblXClypsPath
            //
            this.lblXClypsPath.AutoSize = true;
            this.lblXClypsPath.Location = new System.Drawing.Point(6, 90);
            this.lblXClypsPath.Name = "lblXClypsPath";
            this.lblXClypsPath.Size = new System.Drawing.Size(67, 13);
            this.lblXClypsPath.TabIndex = 12;
            this.lblXClypsPath.Text = "XClyps Path:";
            //
            // btnXClypsAppPath
            //
            this.btnXClypsAppPath.Location = new System.Drawing.Point(340, 85);
            this.btnXClypsAppPath.Name = "btnXClypsAppPath";
            this.btnXClypsAppPath.Size = new System.Drawing.Size(31, 23);
            this.btnXClypsAppPath.TabIndex = 11;
            this.btnXClypsAppPath.Text = "...";
            this.btnXClypsAppPath.UseVisualStyleBackColor = true;
            this.btnXClypsAppPath.Click += new System.EventHandler(this.btnXClypsAppPath_Click);
            //
            // txtXClypsAppPath
            //
            this.txtXClypsAppPath.Location = new System.Drawing.Point(79, 87);
            this.txtXClypsAppPath.Name = "txtXClypsAppPath";
            this.txtXClypsAppPath.ReadOnly = true;
            this.txtXClypsAppPath.Size = new System.Drawing.Size(255, 20);
            this.txtXClypsAppPath.TabIndex = 10;
            //
            // pollIntervalNumeric
            //
            this.pollIntervalNumeric.Location = new System.Drawing.Point(119, 211);
            this.pollIntervalNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.pollIntervalNumeric.Name = "pollIntervalNumeric";
            this.pollIntervalNumeric.Size = new System.Drawing.Size(61, 20);
            this.pollIntervalNumeric.TabIndex = 9;
            this.pollIntervalNumeric.Value = new decimal(new int[] { 3, 0, 0, 0 });
            //
            // graceTimeNumeric
            //
            this.graceTimeNumeric.Location = new System.Drawing.Point(119, 185);
            this.graceTimeNumeric.Name = "graceTimeNumeric";
            this.graceTimeNumeric.Size = new System.Drawing.Size(61, 20);
            this.graceTimeNumeric.TabIndex = 8;
            this.graceTimeNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            //
            // restartDelayNumeric
            //
            this.restartDelayNumeric.Location = new System.Drawing.Point(119, 161);
            this.restartDelayNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.restartDelayNumeric.Name = "restartDelayNumeric";
            this.restartDelayNumeric.Size = new System.Drawing.Size(61, 20);
            this.restartDelayNumeric.TabIndex = 7;
            this.restartDelayNumeric.Value = new decimal(new int[] { 7, 0, 0, 0 });
            //
            // retryNumeric
            //
            this.retryNumeric.Location = new System.Drawing.Point(119, 136);
            this.retryNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.retryNumeric.Name = "retryNumeric";
            this.retryNumeric.Size = new System.Drawing.Size(61, 20);
            this.retryNumeric.TabIndex = 6;
            this.retryNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(31, 189);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Grace Timeout:";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(46, 215);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Poll Interval:";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Restart Delay:";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Retry Attempts:";
            //
            // enableRecoveryCheckBox
            //
            this.enableRecoveryCheckBox.AutoSize = true;
            this.enableRecoveryCheckBox.Location = new System.Drawing.Point(7, 113);
            this.enableRecoveryCheckBox.Name = "enableRecoveryCheckBox";
            this.enableRecoveryCheckBox.Size = new System.Drawing.Size(173, 17);
            this.enableRecoveryCheckBox.TabIndex = 1;
            this.enableRecoveryCheckBox.Text = "Enable XClyps Crash Recovery";
            this.enableRecoveryCheckBox.UseVisualStyleBackColor = true;
            this.enableRecoveryCheckBox.CheckedChanged += new System.EventHandler(this.enableRecoveryCheckBox_CheckedChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(351, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Changing some of these settings may require a restart of the ISQ Service.";
            //
            // cbCloseXClyps
            //
            this.cbCloseXClyps.AutoSize = true;
            this.cbCloseXClyps.Location = new System.Drawing.Point(7, 41);
            this.cbCloseXClyps.Name = "cbCloseXClyps";
            this.cbCloseXClyps.Size = new System.Drawing.Size(153, 17);
            this.cbCloseXClyps.TabIndex = 14;
            this.cbCloseXClyps.Text = "Close XClyps on Shutdown";
            this.cbCloseXClyps.UseVisualStyleBackColor = true;
            //
            // XClypsApplicationSettingsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.recoveryGroupBox);
            this.Name = "XClypsApplicationSettingsControl";
            this.Size = new System.Drawing.Size(385, 252);
            this.recoveryGroupBox.ResumeLayout(false);
            this.recoveryGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollIntervalNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceTimeNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartDelayNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retryNumeric)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Any exception ends the save quietly, and the caller gets no result telling whether the
        /// file was written; the cached fields keep their previous values when it was not.
        /// </summary>
        public void SaveConfig() {
            try {
                // Any exception thrown from here on lands in the empty catch below.
                SettingsFile.Create(this.sConfigFilePath);
                SettingsKey HostSettings = SettingsFile.Settings.CreateSubKey(this.sPluginKeyName);

                // StartUpBehavior
                SettingsKey StartUpBehaviorSettings = HostSettings.CreateSubKey("StartupBehavior");
                // An empty path forces StartXClyps to false whatever the checkbox shows.
                if (this.txtXClypsAppPath.Text == System.String.Empty) StartUpBehaviorSettings.StoreSetting("StartXClyps", false);
                else StartUpBehaviorSettings.StoreSetting("StartXClyps", this.cbStartXClyps.Checked);
                // When start is unchecked, no XClypsPath is written in this call.
                if (this.cbStartXClyps.Checked) StartUpBehaviorSettings.StoreSetting("XClypsPath", this.txtXClypsAppPath.Text);
                StartUpBehaviorSettings.StoreSetting("CloseXClypsOnShutdown", this.cbCloseXClyps.Checked);

                // XClypsRecoverySettings
                SettingsKey XClypsRecoverySettings = HostSettings.CreateSubKey("XClypsRecovery");
                XClypsRecoverySettings.StoreSetting("Restart", this.enableRecoveryCheckBox.Checked);
                XClypsRecoverySettings.StoreSetting("Retries", this.retryNumeric.Value);
                XClypsRecoverySettings.StoreSetting("RestartDelay", this.restartDelayNumeric.Value);
                XClypsRecoverySettings.StoreSetting("GracePeriod", this.graceTimeNumeric.Value);
                XClypsRecoverySettings.StoreSetting("PollInterval", this.pollIntervalNumeric.Value);
                SettingsFile.Update();
                // These fields are reached only after every store and SettingsFile.Update return
                // without throwing. A failure earlier leaves them at their previous values.
                this.mRestartXClyps = this.enableRecoveryCheckBox.Checked;
                this.mRetries = (int)this.retryNumeric.Value;
                this.mRestartDelay = (int)this.restartDelayNumeric.Value;
                this.mGracePeriod = (int)this.graceTimeNumeric.Value;
                this.mPollInterval = (int)this.pollIntervalNumeric.Value;
            }
            catch (System.Exception e) {
            }
        }

        /// <summary>
        /// Missing settings fall back to these defaults: start false, close true, empty path,
        /// restart false, retries 1, delay 7, grace 10, poll 3. An exception stops loading partway.
        /// For example, a stored Retries of 0 sets mRetries to 0, but assigning it to retryNumeric
        /// throws ArgumentOutOfRangeException because the box's Minimum is 1. The later fields and
        /// boxes then keep their designer values.
        /// </summary>
        public void LoadConfig() {
            try {
                SettingsFile.Create(this.sConfigFilePath);
                SettingsKey HostSettings = SettingsFile.Settings.CreateSubKey(this.sPluginKeyName);

                // StartUpBehaviorSettings
                SettingsKey StartUpBehaviorSettings = HostSettings.CreateSubKey("StartupBehavior");
                // Changing Checked here raises cbStartXClyps_CheckedChanged, which runs before the
                // path and recovery values below are loaded.
                this.cbStartXClyps.Checked = StartUpBehaviorSettings.GetSetting("StartXClyps", false);
                this.cbCloseXClyps.Checked = StartUpBehaviorSettings.GetSetting("CloseXClypsOnShutdown", true);
                this.txtXClypsAppPath.Text = StartUpBehaviorSettings.GetSetting("XClypsPath", System.String.Empty);

                // XClypsRecoverySettings
                SettingsKey XClypsRecoverySettings = HostSettings.CreateSubKey("XClypsRecovery");
                this.mRestartXClyps = XClypsRecoverySettings.GetSetting("Restart", false);
                this.enableRecoveryCheckBox.Checked = this.mRestartXClyps;
                this.mRetries = XClypsRecoverySettings.GetSetting("Retries", 1);
                this.retryNumeric.Value = this.mRetries;
                this.mRestartDelay = XClypsRecoverySettings.GetSetting("RestartDelay", 7);
                this.restartDelayNumeric.Value = this.mRestartDelay;
                this.mGracePeriod = XClypsRecoverySettings.GetSetting("GracePeriod", 10);
                this.graceTimeNumeric.Value = this.mGracePeriod;
                this.mPollInterval = XClypsRecoverySettings.GetSetting("PollInterval", 3);
                this.pollIntervalNumeric.Value = this.mPollInterval;
            }
            catch (System.Exception e) {
            }
        }

        /// <summary>
        /// Changing a control's Enabled does not raise CheckedChanged, so the recovery handler is
        /// called directly to recompute its inputs from the new enabled state.
        /// </summary>
        private void cbStartXClyps_CheckedChanged(object sender, EventArgs e) {
            this.lblXClypsPath.Enabled = this.cbStartXClyps.Checked;
            this.txtXClypsAppPath.Enabled = this.cbStartXClyps.Checked;
            this.btnXClypsAppPath.Enabled = this.cbStartXClyps.Checked;
            this.enableRecoveryCheckBox.Enabled = this.cbStartXClyps.Checked;
            this.enableRecoveryCheckBox_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Each recovery input is enabled only when the recovery checkbox is both enabled and
        /// checked. Unchecking start therefore greys these out even while recovery stays checked.
        /// </summary>
        private void enableRecoveryCheckBox_CheckedChanged(object sender, EventArgs e) {
            this.retryNumeric.Enabled           = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.restartDelayNumeric.Enabled    = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.graceTimeNumeric.Enabled       = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.pollIntervalNumeric.Enabled    = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.label2.Enabled                 = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.label3.Enabled                 = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.label4.Enabled                 = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
            this.label5.Enabled                 = this.enableRecoveryCheckBox.Enabled && this.enableRecoveryCheckBox.Checked;
        }

        /// <summary>
        /// The path box is read-only, so this dialog and LoadConfig are the only ways its text
        /// changes. The filter shows only files named XClyps.exe.
        /// </summary>
        private void btnXClypsAppPath_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog ofd              = new OpenFileDialog();
                ofd.InitialDirectory            = "C:\\Program Files";
                ofd.Filter                      = "XClyps|XClyps.exe";
                DialogResult CommonFileResult   = ofd.ShowDialog(this);
                // Cancelling leaves the existing path untouched. Any exception from the dialog is
                // swallowed with the same result.
                if (CommonFileResult == DialogResult.OK)
                    this.txtXClypsAppPath.Text  = ofd.FileName;
            }
            catch (System.Exception ex) {
            }
        }
        #endregion
    }

    /// <summary>
    /// A plain window whose single list box collects strings passed to AddResponse.
    /// </summary>
    public class TCPCommForm : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components = null;
        private ListBox commListBox;

        public TCPCommForm() {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.commListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            //
            // commListBox
            //
            this.commListBox.FormattingEnabled = true;
            this.commListBox.Location = new System.Drawing.Point(12, 12);
            this.commListBox.Name = "commListBox";
            this.commListBox.Size = new System.Drawing.Size(413, 342);
            this.commListBox.TabIndex = 0;
            //
            // TCPCommForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 374);
            this.Controls.Add(this.commListBox);
            this.Location = new System.Drawing.Point(1650, 0);
            this.Name = "TCPCommForm";
            this.Text = "TCPCommunication";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// On a non-UI thread, the call re-queues itself through BeginInvoke and returns at once
        /// without waiting. The string is added later, when the control's thread processes the
        /// call.
        /// </summary>
        public void AddResponse(string response) {
            if (this.commListBox.InvokeRequired) {
                // The delegate must take one string so that it can wrap AddResponse itself.
                Renlerix.StringDelegate d = new Renlerix.StringDelegate(this.AddResponse);
                this.BeginInvoke(d, new object[]{  response });
            }
            else {
                this.commListBox.Items.Add(response);
            }
        }
    }
}
