/*
 * A WinForms user control that shows and edits one stream's name, proxy and remote-access flags
 * and its large and small icons. Setting Stream first writes the controls back into the previous
 * stream and detaches the change handler from it, then loads the new stream into the controls and
 * subscribes, so outside configuration changes refresh the display. Reading Stream also writes the
 * controls back and detaches the handler. Picked icons stay in fields until GetControlValues turns
 * them into bytes on the configuration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon {
	public class StreamDetails : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox ckbEnableProxy;
		private System.Windows.Forms.CheckBox ckbEnableRemoteAccess;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnIcon;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtChannel;
		private System.Windows.Forms.Button btnSelectChannel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox grpProxy;
		private System.Windows.Forms.PictureBox pcbLarge;
		private System.Windows.Forms.PictureBox pcbSmall;
		private System.Windows.Forms.Button btnChangeSmall;

		/// <summary>
		/// The stream being edited; while it is null the whole control is disabled.
		/// </summary>
		protected Stream mStream = null;
		protected Icon mLargeIcon = null;
		private System.Windows.Forms.CheckBox ckbEnableRemoteProxy;
        private System.Windows.Forms.Button btnShowRecordDlg;
		protected Icon mSmallIcon = null;

		/// <summary>
		/// Before returning, the getter copies the control values into the stream and unsubscribes,
		/// so later configuration changes no longer refresh these controls until Stream is set
		/// again.
		/// </summary>
		public ElementEngineCommon.Stream Stream {
			get {
				if( mStream != null ) {
					GetControlValues( );
                    mStream.StreamConfiguration.ConfigurationChanged -= new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
				}

				return mStream;
			}
			set {
				// Saving the old stream's values first keeps edits made before the switch, and
				// unsubscribing stops the old stream from redrawing this control.
				if( mStream != null ) {
					GetControlValues( );
                    mStream.StreamConfiguration.ConfigurationChanged -= new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
				}

				mStream = value;

				if( mStream != null ) {
					this.Enabled = true;
					SetControlValues( );
                    mStream.StreamConfiguration.ConfigurationChanged += new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
				}
				else
					this.Enabled = false;

			}
		}

        //constructor
		public StreamDetails() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.ckbEnableProxy = new System.Windows.Forms.CheckBox();
            this.ckbEnableRemoteProxy = new System.Windows.Forms.CheckBox();
            this.ckbEnableRemoteAccess = new System.Windows.Forms.CheckBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnIcon = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtChannel = new System.Windows.Forms.TextBox();
            this.btnSelectChannel = new System.Windows.Forms.Button();
            this.grpProxy = new System.Windows.Forms.GroupBox();
            this.pcbLarge = new System.Windows.Forms.PictureBox();
            this.pcbSmall = new System.Windows.Forms.PictureBox();
            this.btnChangeSmall = new System.Windows.Forms.Button();
            this.btnShowRecordDlg = new System.Windows.Forms.Button();
            this.grpProxy.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // ckbEnableProxy
            // 
            this.ckbEnableProxy.Location = new System.Drawing.Point(8, 16);
            this.ckbEnableProxy.Name = "ckbEnableProxy";
            this.ckbEnableProxy.TabIndex = 1;
            this.ckbEnableProxy.Text = "Enable Proxy";
            this.ckbEnableProxy.CheckedChanged += new System.EventHandler(this.ckbEnableProxy_CheckedChanged);
            // 
            // ckbEnableRemoteProxy
            // 
            this.ckbEnableRemoteProxy.Location = new System.Drawing.Point(22, 58);
            this.ckbEnableRemoteProxy.Name = "ckbEnableRemoteProxy";
            this.ckbEnableRemoteProxy.Size = new System.Drawing.Size(133, 15);
            this.ckbEnableRemoteProxy.TabIndex = 2;
            this.ckbEnableRemoteProxy.Text = "Enable Remote Proxy";
            this.ckbEnableRemoteProxy.CheckedChanged += new System.EventHandler(this.ckbEnableRemoteProxy_CheckedChanged);
            // 
            // ckbEnableRemoteAccess
            // 
            this.ckbEnableRemoteAccess.Location = new System.Drawing.Point(8, 39);
            this.ckbEnableRemoteAccess.Name = "ckbEnableRemoteAccess";
            this.ckbEnableRemoteAccess.Size = new System.Drawing.Size(144, 16);
            this.ckbEnableRemoteAccess.TabIndex = 3;
            this.ckbEnableRemoteAccess.Text = "Enable Remote Access";
            this.ckbEnableRemoteAccess.CheckedChanged += new System.EventHandler(this.ckbEnableRemoteAccess_CheckedChanged);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(72, 80);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 4;
            this.txtName.Text = "";
            // 
            // btnIcon
            // 
            this.btnIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIcon.Location = new System.Drawing.Point(48, 232);
            this.btnIcon.Name = "btnIcon";
            this.btnIcon.Size = new System.Drawing.Size(224, 24);
            this.btnIcon.TabIndex = 5;
            this.btnIcon.Text = "Change Large Icon...";
            this.btnIcon.Click += new System.EventHandler(this.btnIcon_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Channel";
            // 
            // txtChannel
            // 
            this.txtChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChannel.Location = new System.Drawing.Point(72, 24);
            this.txtChannel.Name = "txtChannel";
            this.txtChannel.ReadOnly = true;
            this.txtChannel.Size = new System.Drawing.Size(200, 20);
            this.txtChannel.TabIndex = 7;
            this.txtChannel.Text = "";
            // 
            // btnSelectChannel
            // 
            this.btnSelectChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectChannel.Location = new System.Drawing.Point(160, 48);
            this.btnSelectChannel.Name = "btnSelectChannel";
            this.btnSelectChannel.Size = new System.Drawing.Size(112, 23);
            this.btnSelectChannel.TabIndex = 8;
            this.btnSelectChannel.Text = "Change Channel...";
            this.btnSelectChannel.Visible = false;
            // 
            // grpProxy
            // 
            this.grpProxy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProxy.Controls.Add(this.ckbEnableRemoteProxy);
            this.grpProxy.Controls.Add(this.ckbEnableProxy);
            this.grpProxy.Controls.Add(this.ckbEnableRemoteAccess);
            this.grpProxy.Location = new System.Drawing.Point(8, 120);
            this.grpProxy.Name = "grpProxy";
            this.grpProxy.Size = new System.Drawing.Size(264, 88);
            this.grpProxy.TabIndex = 9;
            this.grpProxy.TabStop = false;
            this.grpProxy.Text = "Proxy Settings";
            // 
            // pcbLarge
            // 
            this.pcbLarge.Location = new System.Drawing.Point(8, 228);
            this.pcbLarge.Name = "pcbLarge";
            this.pcbLarge.Size = new System.Drawing.Size(32, 32);
            this.pcbLarge.TabIndex = 10;
            this.pcbLarge.TabStop = false;
            this.pcbLarge.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbLarge_Paint);
            // 
            // pcbSmall
            // 
            this.pcbSmall.Location = new System.Drawing.Point(8, 275);
            this.pcbSmall.Name = "pcbSmall";
            this.pcbSmall.Size = new System.Drawing.Size(16, 16);
            this.pcbSmall.TabIndex = 11;
            this.pcbSmall.TabStop = false;
            this.pcbSmall.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbSmall_Paint);
            // 
            // btnChangeSmall
            // 
            this.btnChangeSmall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeSmall.Location = new System.Drawing.Point(48, 272);
            this.btnChangeSmall.Name = "btnChangeSmall";
            this.btnChangeSmall.Size = new System.Drawing.Size(224, 23);
            this.btnChangeSmall.TabIndex = 12;
            this.btnChangeSmall.Text = "Change Small Icon...";
            this.btnChangeSmall.Click += new System.EventHandler(this.btnChangeSmall_Click);
            // 
            // btnShowRecordDlg
            // 
            this.btnShowRecordDlg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowRecordDlg.Location = new System.Drawing.Point(48, 304);
            this.btnShowRecordDlg.Name = "btnShowRecordDlg";
            this.btnShowRecordDlg.Size = new System.Drawing.Size(224, 23);
            this.btnShowRecordDlg.TabIndex = 13;
            this.btnShowRecordDlg.Text = "Setup Record";
            this.btnShowRecordDlg.Click += new System.EventHandler(this.btnShowRecordDlg_Click);
            // 
            // StreamDetails
            // 
            this.Controls.Add(this.btnShowRecordDlg);
            this.Controls.Add(this.btnChangeSmall);
            this.Controls.Add(this.pcbSmall);
            this.Controls.Add(this.pcbLarge);
            this.Controls.Add(this.grpProxy);
            this.Controls.Add(this.btnSelectChannel);
            this.Controls.Add(this.txtChannel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnIcon);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Name = "StreamDetails";
            this.Size = new System.Drawing.Size(280, 336);
            this.grpProxy.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Icons go into fields and the picture boxes are invalidated so their Paint handlers draw
		/// them; the remote proxy box is re-gated last, after all three boxes hold their loaded
		/// values.
		/// </summary>
		public void SetControlValues( ) {
            if( mStream == null )
                return;

            txtName.Text = mStream.StreamSettings.StreamConfiguration.Name;
			txtChannel.Text = mStream.Channel.MOName;

			mSmallIcon = mStream.StreamConfiguration.GetSmallIcon( );
			mLargeIcon = mStream.StreamConfiguration.GetLargeIcon( );

			ckbEnableProxy.Checked = mStream.StreamConfiguration.ProxyEnabled;
			ckbEnableRemoteAccess.Checked = mStream.StreamConfiguration.RemoteAccessEnabled;
			ckbEnableRemoteProxy.Checked = mStream.StreamConfiguration.RemoteProxyEnabled;
			pcbLarge.Invalidate( );
			pcbSmall.Invalidate( );
			EnableCheckboxes( );
		}

		private void ckbEnableRemoteAccess_CheckedChanged(object sender, System.EventArgs e) {
			EnableCheckboxes( );
		}

		/// <summary>
		/// Remote proxy is usable only when both other boxes are checked, e.g. proxy on and remote
		/// access off leaves it disabled but keeps its checked state.
		/// </summary>
		private void EnableCheckboxes( ) {
			ckbEnableRemoteProxy.Enabled = ckbEnableRemoteAccess.Checked && ckbEnableProxy.Checked;
		}

		public void GetControlValues( ) {
			if( mStream == null )
				return;

            mStream.StreamConfiguration.SuspendUpdate();

            mStream.StreamConfiguration.Name = txtName.Text;
			mStream.StreamConfiguration.IconSmall = Renlerix.Utility.IconFactory.GetIconBytes(mSmallIcon);
			mStream.StreamConfiguration.IconLarge = Renlerix.Utility.IconFactory.GetIconBytes(mLargeIcon);
			mStream.StreamConfiguration.ProxyEnabled = ckbEnableProxy.Checked;
			mStream.StreamConfiguration.RemoteAccessEnabled = ckbEnableRemoteAccess.Checked;
			mStream.StreamConfiguration.RemoteProxyEnabled = ckbEnableRemoteProxy.Checked;

            mStream.StreamConfiguration.ResumeUpdate();
        }

		private void pcbLarge_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if( mLargeIcon != null )
				e.Graphics.DrawIcon( mLargeIcon, 0, 0 );
		}

		private void pcbSmall_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if( mSmallIcon != null )
				e.Graphics.DrawIcon( mSmallIcon, 0, 0 );
		}
		/// <summary>
		/// A cancelled dialog returns null, so the current icon is kept.
		/// </summary>
		private void btnIcon_Click(object sender, System.EventArgs e) {
			Icon tmpIcon = ShowIconSelection( "Select Large Icon", 32 );
			if( tmpIcon != null )
				mLargeIcon = tmpIcon;

			pcbLarge.Invalidate( );
		}

		/// <summary>
		/// Returns null unless the user confirms; size asks the Icon constructor for the 32 or 16
		/// pixel image in the chosen .ico file.
		/// </summary>
		private Icon ShowIconSelection( string title, int size ) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.CheckPathExists = true;
			dlg.Title = title;
			dlg.AddExtension = true;
			dlg.Filter = "(*.ico)|*.ico";
			if( dlg.ShowDialog( this ) == DialogResult.OK ) {
				Icon tmpIcon = new Icon ( dlg.OpenFile( ), size, size );
				return tmpIcon;
			}

			return null;
		}

		private void btnChangeSmall_Click(object sender, System.EventArgs e) {
			Icon tmpIcon = ShowIconSelection( "Select Small Icon", 16 );
			if( tmpIcon != null )
				mSmallIcon = tmpIcon;

			pcbSmall.Invalidate( );
		}

		/// <summary>
		/// Reloads every control from the configuration, so unsaved edits in the text box and
		/// checkboxes are overwritten.
		/// </summary>
		private void StreamConfiguration_ConfigurationChanged( ) {
			SetControlValues( );
		}

		private void ckbEnableRemoteProxy_CheckedChanged(object sender, System.EventArgs e) {
			EnableCheckboxes( );
		}

		private void ckbEnableProxy_CheckedChanged(object sender, System.EventArgs e) {
			EnableCheckboxes( );
		}

		/// <summary>
		/// The button can be clicked only while the control is enabled, which the Stream setter
		/// allows only for a non-null stream.
		/// </summary>
		private void btnShowRecordDlg_Click(object sender, System.EventArgs e){
			mStream.RecordController.ShowRecord();
		}
	}
}
