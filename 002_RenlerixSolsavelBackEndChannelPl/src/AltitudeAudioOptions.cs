/*
 * Supplies the audio options panel for Altitude channel elements by adding a default stereo pair
 * drop-down to the inherited AudioOptions form. The constructor lists one entry per audio play
 * element from the shared channel definer. CreateAudioElement doubles the chosen entry to get a
 * starting track, and SetUpControls halves a stored track to get the entry back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeAudioOptions : AudioOptions
	{
		private Label lblDefaultChannel;
		private ComboBox cbxDefaultTrack;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null; 

		public AltitudeAudioOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Populate combobox for Default track.
			for (int iAudio=0; iAudio<AltitudeChannelDefiner.Instance.MaxAudioPlayElements; iAudio++){
				cbxDefaultTrack.Items.Add(AltitudeChannelDefiner.Instance.AudioIndexToString(iAudio));
			}
			// Starts on the first pair, so the list needs MaxAudioPlayElements to be at least one.
			cbxDefaultTrack.SelectedIndex = (int) 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AltitudeAudioOptions));
			this.lblDefaultChannel = new System.Windows.Forms.Label();
			this.cbxDefaultTrack = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// txtName
			// 
			this.txtName.Name = "txtName";
			// 
			// txtDescription
			// 
			this.txtDescription.Name = "txtDescription";
			// 
			// lblDefaultChannel
			// 
			this.lblDefaultChannel.Location = new System.Drawing.Point(8, 88);
			this.lblDefaultChannel.Name = "lblDefaultChannel";
			this.lblDefaultChannel.Size = new System.Drawing.Size(104, 16);
			this.lblDefaultChannel.TabIndex = 0;
			this.lblDefaultChannel.Text = "Default Stereo Pair";
			// 
			// cbxDefaultTrack
			// 
			this.cbxDefaultTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDefaultTrack.Location = new System.Drawing.Point(128, 86);
			this.cbxDefaultTrack.Name = "cbxDefaultTrack";
			this.cbxDefaultTrack.Size = new System.Drawing.Size(136, 21);
			this.cbxDefaultTrack.TabIndex = 3;
			// 
			// AltitudeAudioOptions
			// 
			this.Controls.Add(this.cbxDefaultTrack);
			this.Controls.Add(this.lblDefaultChannel);
			this.Item = ((Renlerix.Solsavel.Shared.RepositoryCommon.Element)(resources.GetObject("$this.Item")));
			this.Name = "AltitudeAudioOptions";
			this.Size = new System.Drawing.Size(360, 120);
			this.Controls.SetChildIndex(this.lblDefaultChannel, 0);
			this.Controls.SetChildIndex(this.cbxDefaultTrack, 0);
			this.Controls.SetChildIndex(this.txtName, 0);
			this.Controls.SetChildIndex(this.txtDescription, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Overrides
		protected override AudioElement CreateAudioElement()
		{
			AudioElement a = base.CreateAudioElement();
			// Each entry is a stereo pair, so entry n starts at track 2n; picking entry 2 stores
			// DefaultTrack 4, covering tracks 4 and 5.
			a.DefaultTrack = (cbxDefaultTrack.SelectedIndex*2);
			// Every element saved from this panel is a two-track wave audio element.
			a.Tracks = 2;
			a.MediaType = MediaType.WaveAudio;
			return a;
		}

		protected override void SetUpControls(AudioElement e)
		{
			base.SetUpControls (e);
			// Reverses the doubling with integer division, so a stored track of 5 selects entry 2,
			// the same as track 4.
			cbxDefaultTrack.SelectedIndex = (int) (e.DefaultTrack / 2);
		}
		#endregion
	}
}
