/*
 * A Windows Forms options panel for recording audio on the Altitude channel, built on
 * AudioRecordControl. AddInputToList fills the base element list with one two-track AudioElement
 * per input. The panel adds a sample-width choice and a switch that disables the sample converter.
 * When the converter is disabled, ElementBundles returns a single bundle instead of the base set,
 * and the checkbox handler narrows the inputs to the first one. SaveConfig and LoadConfig keep
 * these values under an "Audio" subkey, plus each input's name, description and default track, but
 * only when the list has items.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Star.SettingsXpress;
	using Renlerix.Solsavel.Shared.ChannelPlugIn;
	using Renlerix.Solsavel.Shared.RepositoryCommon;

	public class AltitudeAudioRecordOptions : AudioRecordControl
	{
		protected const string					DefaultTrackXML = "DefaultTrack";
		protected const string					SampleWidthXML = "SampleWidth";
		protected const string					DisableSampleConverterXML = "DisableSampleConverter";

		private System.Windows.Forms.ComboBox	cbxSampleWidth;
		private System.Windows.Forms.CheckBox	ckbDisableConverter;
		private System.Windows.Forms.CheckBox	ckbStereo;
		private System.Windows.Forms.Label		lblSampleWidth;
		private System.Windows.Forms.Label		lblSampleRate;
		private System.ComponentModel.IContainer components;

		public bool DisableConverter
		{
			get {return ckbDisableConverter.Checked;}
			set {ckbDisableConverter.Checked = value;}
		}

		public SampleWidth SampleWidth
		{
			// The combo items hold the enum's integer value as text (see the constructor), so
			// converting the selected item back to an int recovers the SampleWidth.
			get {return (SampleWidth) Convert.ToInt32(cbxSampleWidth.SelectedItem);}
		}

		public override ArrayList ElementBundles
		{
			get 
			{
				RecordBundle record;
				ArrayList tempArray;

				if (!ckbDisableConverter.Checked)
				{
					return base.ElementBundles;
				}
				
				// With the converter disabled, the base bundles are ignored and one RecordBundle
				// is built from the option control's current item.
				record = new RecordBundle(mOptionsControl.Item, 1);
				tempArray = new ArrayList();
				tempArray.Add(record);

				return tempArray;
			}
		}

		public AltitudeAudioRecordOptions() : base (AltitudeChannelDefiner.Instance.MaxAudioRecordElements, new AltitudeAudioOptions())
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Items are added in enum order and index 0 (SixteenBit) is selected by default; the
			// saved setting is this index, so reordering these lines changes what stored files
			// mean.
			cbxSampleWidth.Items.Add(((int)SampleWidth.SixteenBit).ToString());
			cbxSampleWidth.Items.Add(((int)SampleWidth.TwentyBit).ToString());
			cbxSampleWidth.Items.Add(((int)SampleWidth.TwentyFourBit).ToString());
			cbxSampleWidth.SelectedIndex = 0;

			grpOptions.Size = new Size(288, 200);
			// Stereo is shown as fixed because AddInputToList gives every element two tracks.
			ckbStereo.Enabled = false;
			ckbStereo.Checked = true;
			ckbStereo.Text = "Stereo";
			ckbStereo.Location = new Point(296,56);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AltitudeAudioRecordOptions));
			this.lblSampleWidth = new System.Windows.Forms.Label();
			this.ckbDisableConverter = new System.Windows.Forms.CheckBox();
			this.cbxSampleWidth = new System.Windows.Forms.ComboBox();
			this.lblSampleRate = new System.Windows.Forms.Label();
			this.ckbStereo = new System.Windows.Forms.CheckBox();
			this.grpOptions.SuspendLayout();
			this.grpGeneral.SuspendLayout();
			this.grpInputs.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(288, 296);
			// 
			// grpGeneral
			// 
			this.grpGeneral.Controls.Add(this.ckbStereo);
			this.grpGeneral.Controls.Add(this.lblSampleRate);
			this.grpGeneral.Controls.Add(this.cbxSampleWidth);
			this.grpGeneral.Controls.Add(this.ckbDisableConverter);
			this.grpGeneral.Controls.Add(this.lblSampleWidth);
			this.grpGeneral.Name = "grpGeneral";
			this.grpGeneral.Size = new System.Drawing.Size(496, 100);
			// 
			// lstElements
			// 
			this.lstElements.Name = "lstElements";
			// 
			// mOptionsControl
			// 
			this.mOptionsControl.Name = "mOptionsControl";
			this.mOptionsControl.Size = new System.Drawing.Size(282, 277);
			// 
			// grpInputs
			// 
			this.grpInputs.Name = "grpInputs";
			// 
			// lblSampleWidth
			// 
			this.lblSampleWidth.Location = new System.Drawing.Point(16, 32);
			this.lblSampleWidth.Name = "lblSampleWidth";
			this.lblSampleWidth.Size = new System.Drawing.Size(80, 23);
			this.lblSampleWidth.TabIndex = 0;
			this.lblSampleWidth.Text = "Sample Width";
			this.lblSampleWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ckbDisableConverter
			// 
			this.ckbDisableConverter.Location = new System.Drawing.Point(8, 64);
			this.ckbDisableConverter.Name = "ckbDisableConverter";
			this.ckbDisableConverter.Size = new System.Drawing.Size(160, 24);
			this.ckbDisableConverter.TabIndex = 2;
			this.ckbDisableConverter.Text = "Disable Sample Converter";
			this.ckbDisableConverter.CheckedChanged += new System.EventHandler(this.ckbDisableConverter_CheckedChanged);
			// 
			// cbxSampleWidth
			// 
			this.cbxSampleWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSampleWidth.Location = new System.Drawing.Point(104, 32);
			this.cbxSampleWidth.Name = "cbxSampleWidth";
			this.cbxSampleWidth.Size = new System.Drawing.Size(121, 21);
			this.cbxSampleWidth.TabIndex = 1;
			// 
			// lblSampleRate
			// 
			this.lblSampleRate.Location = new System.Drawing.Point(288, 32);
			this.lblSampleRate.Name = "lblSampleRate";
			this.lblSampleRate.Size = new System.Drawing.Size(120, 23);
			this.lblSampleRate.TabIndex = 0;
			this.lblSampleRate.Text = "Samples/Sec: 48000";
			this.lblSampleRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ckbStereo
			// 
			this.ckbStereo.Location = new System.Drawing.Point(288, 64);
			this.ckbStereo.Name = "ckbStereo";
			this.ckbStereo.TabIndex = 3;
			this.ckbStereo.Text = "Stereo";
			// 
			// base
			// 
			this.IndexValues = new bool[0];
			this.Name = "AltitudeAudioRecordOptions";
			this.Size = new System.Drawing.Size(512, 376);
			this.grpOptions.ResumeLayout(false);
			this.grpGeneral.ResumeLayout(false);
			this.grpInputs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public override void SaveConfig(SettingsKey key, string theConfigurationFilePath)
		{
			SettingsKey	audioKey;
			int			numInputs = lstElements.Items.Count;

			if (numInputs > 0)
			{
				audioKey = key.CreateSubKey("Audio");
				// The combo index is stored, not the width value itself.
				audioKey.StoreSetting(SampleWidthXML, cbxSampleWidth.SelectedIndex);
				audioKey.StoreSetting(DisableSampleConverterXML, ckbDisableConverter.Checked);

				SaveInfo(audioKey, numInputs);
			}
		}

		public override void LoadConfig(SettingsKey key, string theConfigurationFilePath)
		{
			SettingsKey	audioKey;

			if (lstElements.Items.Count > 0)
			{
				audioKey = key.CreateSubKey("Audio");
				// The current control values act as defaults when a setting is absent.
				cbxSampleWidth.SelectedIndex = audioKey.GetSetting(SampleWidthXML, cbxSampleWidth.SelectedIndex);
				ckbDisableConverter.Checked = audioKey.GetSetting(DisableSampleConverterXML, ckbDisableConverter.Checked);

				LoadInfo(audioKey);
			}
		}

		protected override void SaveInfo(SettingsKey key, int numInputs)
		{
			// Stored layout: an "Inputs" count, then subkeys Input0 to Input(n-1). Items that are
			// not AltitudeAudioRecordBundle still get a subkey but no values.
			key.StoreSetting("Inputs", numInputs);

			int i;
			for (i = 0; i < numInputs; i++)
			{
				string path = "Input" + i;
				SettingsKey inputKey = key.CreateSubKey(path);

				if (lstElements.Items[i] is AltitudeAudioRecordBundle)
				{
					AltitudeAudioRecordBundle bundle = lstElements.Items[i] as AltitudeAudioRecordBundle;
					if (bundle.Element is AudioElement)
					{
						AudioElement element = bundle.Element as AudioElement;
						inputKey.StoreSetting("Name", element.Name);
						inputKey.StoreSetting("Description", element.Description);
						inputKey.StoreSetting(DefaultTrackXML, element.DefaultTrack);
					}
				}
			}
			
			SettingsFile.Update();
		}

		protected override void LoadInfo(SettingsKey key)
		{
			// The stored count is capped at the list size; for example, 8 saved inputs with 4 list
			// items reads 4.
			int numInputs = Math.Min(key.GetSetting("Inputs", 0), lstElements.Items.Count);

			int i;
			for (i = 0; i < numInputs; i++)
			{
				string path = "Input" + i;
				SettingsKey inputKey = key.CreateSubKey(path);

				// Entries are read by position; the count above is limited to the list size.
				if (lstElements.Items[i] is AltitudeAudioRecordBundle)
				{
					((AudioElement) (((AltitudeAudioRecordBundle)lstElements.Items[i]).Element)).Name = inputKey.GetSetting("Name", "");
					((AudioElement) (((AltitudeAudioRecordBundle)lstElements.Items[i]).Element)).Description = inputKey.GetSetting("Description", "");
					// The element's current track is the fallback, so a missing entry keeps the
					// track set by AddInputToList.
					int trackNum =  ((AudioElement) (((AltitudeAudioRecordBundle)lstElements.Items[i]).Element)).DefaultTrack;
					((AudioElement) (((AltitudeAudioRecordBundle)lstElements.Items[i]).Element)).DefaultTrack = inputKey.GetSetting(DefaultTrackXML, trackNum);

					// Refreshes the option control for that index after its element changed.
					UpdateOptionControl(i);
				}
			}
		}

		private void ckbDisableConverter_CheckedChanged(object sender, EventArgs e)
		{
			if (ckbDisableConverter.Checked)
			{
				// This path relies on the list having at least one item; it leaves only the first
				// input checked and locks the inputs group.
				lstElements.SelectedIndex = 0;
				grpInputs.Enabled = false;

				for (int i = 0; i < lstElements.Items.Count; i++)
				{
					lstElements.SetItemChecked(i, false);
				}

				lstElements.SetItemChecked(0, true);
			}
			else
			{
				grpInputs.Enabled = true;
			}
		}

		protected override void AddInputToList()
		{
			mDefaultName = "Input ";
			int i;
			AudioElement element;
			AltitudeAudioRecordBundle bundle;

			// One element is added per allowed record element, and each is named from its bundle's
			// ToString after the bundle exists.
			for (i = 0; i < AltitudeChannelDefiner.Instance.MaxAudioRecordElements; i++)
			{
				element = new AudioElement();
				element.DefaultTrack = GetTrack(i);
				element.Tracks = 2;
				bundle = new AltitudeAudioRecordBundle(element, GetTrack(i));
				element.Name = bundle.ToString();
				
				lstElements.Items.Add(bundle);
			}
		}

		protected override int GetTrack(int index)
		{
			// Each input takes a stereo pair of tracks; for example, index 3 maps to track 6.
			return index * 2;
		}
	}
}
