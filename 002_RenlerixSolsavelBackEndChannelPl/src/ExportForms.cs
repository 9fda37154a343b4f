/*
 * Holds the dialogs for exporting clips. The video and audio QuickTime settings are
 * GenericOKCancel controls. A summary form lists both sets of settings before the export, and the
 * Targa settings form has its own OK and Cancel buttons. Every control is placed by hand at fixed
 * pixel positions. Lists backed by an enum are filled from Enum.GetNames and read back by index,
 * so an item's position must equal its enum value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renlerix.Utility;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// The QuickTime video settings of an export (shown in a GenericOKCancel): fields, codec,
	/// quality, key, size (the height follows the width by the source's ratio) and frame rate.
	/// </summary>
	public class VideoExportForm : GenericOKCancelControl
	{
		protected ComboBox cbxField = new ComboBox();
		protected ComboBox cbxCodec = new ComboBox();
		protected ComboBox cbxQuality = new ComboBox();
		protected CheckBox ckbAlpha = new CheckBox();
		protected CheckBox ckbResolution = new CheckBox();
		protected NumericUpDown numWidth = new NumericUpDown();
		protected NumericUpDown numHeight = new NumericUpDown();
		protected CheckBox ckbFrameRate = new CheckBox();
		protected NumericUpDown numFrameRate = new NumericUpDown();
		/// <summary>
		/// Width over height, used to derive the height; it is 16:9 until Ratio is set.
		/// </summary>
		protected float mRatio = 16f / 9f;

		public VideoExportForm()
		{
			DialogTitle = "Video Export Settings";
			Size = new Size(320, 250);
			cbxField.DropDownStyle = cbxCodec.DropDownStyle = cbxQuality.DropDownStyle = ComboBoxStyle.DropDownList;
			// Enum.GetNames lists the names in value order, so casting a selected index back to
			// FieldData holds only while its values run 0, 1, 2 and so on.
			cbxField.Items.AddRange(Enum.GetNames(typeof(FieldData)));
			cbxCodec.Items.AddRange(new object[] { "Animation", "Photo - JPEG", "Motion JPEG A", "DV/DVCPRO - NTSC", "None" });
			cbxQuality.Items.AddRange(Enum.GetNames(typeof(CodecQuality)));
			cbxField.SelectedIndex = cbxCodec.SelectedIndex = 0;
			// Quality uses the enum value as an index, under the same rule.
			cbxQuality.SelectedIndex = (int)CodecQuality.Normal;
			numWidth.Maximum = numHeight.Maximum = 4096;
			numFrameRate.Maximum = 120;
			numFrameRate.DecimalPlaces = 2;
			ckbAlpha.Text = "Export key (alpha)";
			ckbResolution.Text = "Specify resolution";
			ckbFrameRate.Text = "Specify frame rate";
			// Height follows width: a width of 1920 at 16:9 gives a height of 1080, capped at
			// 4096. A ratio of 0 or below leaves the height alone, and changing Ratio by itself
			// does not recompute it.
			numWidth.ValueChanged += delegate { if (mRatio > 0) numHeight.Value = Math.Min(numHeight.Maximum, (decimal)Math.Round((float)numWidth.Value / mRatio)); };
			AddRow(0, "Fields", cbxField);
			AddRow(1, "Codec", cbxCodec);
			AddRow(2, "Quality", cbxQuality);
			AddRow(3, "", ckbAlpha);
			AddRow(4, "", ckbResolution);
			AddRow(5, "Width / height", numWidth);
			// Height shares row 5 with width and sits right of the width box, which spans x 110 to
			// 205.
			numHeight.SetBounds(210, 5 * 30 + 8, 90, 20);
			Controls.Add(numHeight);
			AddRow(6, "", ckbFrameRate);
			AddRow(7, "Frame rate", numFrameRate);
		}

		protected void AddRow(int row, string label, Control control)
		{
			Label text = new Label();
			text.Text = label;
			text.SetBounds(8, row * 30 + 10, 100, 20);
			// Rows are 30 px apart. Check boxes get 190 px, other controls 95 px.
			control.SetBounds(110, row * 30 + 8, control is CheckBox ? 190 : 95, 20);
			Controls.Add(text);
			Controls.Add(control);
		}

		public FieldData SourceFieldData { get { return (FieldData)cbxField.SelectedIndex; } set { cbxField.SelectedIndex = (int)value; } }
		public string Codec
		{
			get { return (string)cbxCodec.SelectedItem; }
			// A codec not yet in the list is added and then selected, so a saved codec name shows
			// even if it is not one of the five defaults.
			set { if (value != null && !cbxCodec.Items.Contains(value)) cbxCodec.Items.Add(value); cbxCodec.SelectedItem = value; }
		}
		/// <summary>
		/// Out-of-range values are clamped to the first or last quality.
		/// </summary>
		public int Quality { get { return cbxQuality.SelectedIndex; } set { cbxQuality.SelectedIndex = Math.Max(0, Math.Min(cbxQuality.Items.Count - 1, value)); } }
		public bool UseAlpha { get { return ckbAlpha.Checked; } set { ckbAlpha.Checked = value; } }
		public bool SpecifyResolution { get { return ckbResolution.Checked; } set { ckbResolution.Checked = value; } }
		/// <summary>
		/// Setting the width rewrites the height by the ratio, so set ExportHeight after
		/// ExportWidth to keep a stored height.
		/// </summary>
		public long ExportWidth { get { return (long)numWidth.Value; } set { numWidth.Value = Math.Min(numWidth.Maximum, value); } }
		public long ExportHeight { get { return (long)numHeight.Value; } set { numHeight.Value = Math.Min(numHeight.Maximum, value); } }
		public float Ratio { get { return mRatio; } set { mRatio = value; } }
		public bool SpecifyFrameRate { get { return ckbFrameRate.Checked; } set { ckbFrameRate.Checked = value; } }
		public double ExportFrameRate { get { return (double)numFrameRate.Value; } set { numFrameRate.Value = Math.Min(numFrameRate.Maximum, (decimal)value); } }
	}

	/// <summary>
	/// The audio settings of an export: format, sample rate, sample size and channels.
	/// </summary>
	public class AudioExportForm : GenericOKCancelControl
	{
		protected ComboBox cbxFormat = new ComboBox();
		protected ComboBox cbxFrequency = new ComboBox();
		protected ComboBox cbxSampleSize = new ComboBox();
		protected ComboBox cbxChannels = new ComboBox();

		public AudioExportForm()
		{
			DialogTitle = "Audio Export Settings";
			Size = new Size(240, 140);
			cbxFormat.Items.AddRange(new object[] { "Linear PCM", "Copy Wave" });
			cbxFrequency.Items.AddRange(new object[] { "48000", "44100", "32000", "16000" });
			cbxSampleSize.Items.AddRange(new object[] { "8", "16", "24" });
			cbxChannels.Items.AddRange(new object[] { "1", "2" });
			int row = 0;
			// Labels and boxes are placed 28 px apart in the order of this array, which must match
			// the order of the label text array below.
			foreach (ComboBox box in new ComboBox[] { cbxFormat, cbxFrequency, cbxSampleSize, cbxChannels })
			{
				Label text = new Label();
				text.Text = new string[] { "Format", "Sample rate", "Sample size", "Channels" }[row];
				text.SetBounds(8, row * 28 + 10, 90, 20);
				box.DropDownStyle = ComboBoxStyle.DropDownList;
				// Each list starts at its first item, for example Linear PCM and 48000. Sample
				// size and channels are then moved to 16 and 2.
				box.SelectedIndex = 0;
				box.SetBounds(100, row * 28 + 8, 120, 20);
				Controls.Add(text);
				Controls.Add(box);
				row++;
			}
			cbxSampleSize.SelectedItem = "16";
			cbxChannels.SelectedItem = "2";
		}

		/// <summary>
		/// Adds a value the list lacks and then selects it, so setting Frequency to 22050 appends
		/// "22050".
		/// </summary>
		static void Select(ComboBox box, string value)
		{
			if (!box.Items.Contains(value))
				box.Items.Add(value);
			box.SelectedItem = value;
		}

		public string Format { get { return (string)cbxFormat.SelectedItem; } set { Select(cbxFormat, value); } }
		/// <summary>
		/// The getters parse the selected text, so "44100" gives 44100.
		/// </summary>
		public long Frequency { get { return long.Parse((string)cbxFrequency.SelectedItem); } set { Select(cbxFrequency, value.ToString()); } }
		public short SampleSize { get { return short.Parse((string)cbxSampleSize.SelectedItem); } set { Select(cbxSampleSize, value.ToString()); } }
		public short Channels { get { return short.Parse((string)cbxChannels.SelectedItem); } set { Select(cbxChannels, value.ToString()); } }
	}

	/// <summary>
	/// Shows the video and audio settings a QuickTime export will use before it is queued.
	/// </summary>
	public class ExportSummaryForm : Form
	{
		protected ListBox lstSummary = new ListBox();
		protected VideoExportDetails mVideoDetails;
		protected AudioExportDetails mAudioDetails;

		public ExportSummaryForm()
		{
			Text = "Export Summary";
			ClientSize = new Size(320, 220);
			StartPosition = FormStartPosition.CenterParent;
			lstSummary.SetBounds(8, 8, 304, 170);
			Controls.Add(lstSummary);
			Button ok = new Button(), cancel = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(156, 186, 75, 24);
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(237, 186, 75, 24);
			Controls.Add(ok);
			Controls.Add(cancel);
			// OK and Cancel close the form through their DialogResult when it is shown modally.
			// AcceptButton and CancelButton map Enter and Esc to those buttons.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public VideoExportDetails VideoDetails { get { return mVideoDetails; } set { mVideoDetails = value; UpdateSummary(); } }
		public AudioExportDetails AudioDetails { get { return mAudioDetails; } set { mAudioDetails = value; UpdateSummary(); } }

		/// <summary>
		/// Rebuilds the whole list from both details, so setting either one refreshes every line.
		/// For example, 48000 Hz, 16 bit and 2 channels reads "Audio: 48000 Hz, 16 bit, 2
		/// channels".
		/// </summary>
		protected void UpdateSummary()
		{
			lstSummary.Items.Clear();
			lstSummary.Items.Add("Codec: " + mVideoDetails.codec);
			// The stored quality number is cast to CodecQuality to show its name.
			lstSummary.Items.Add("Quality: " + (CodecQuality)mVideoDetails.quality);
			lstSummary.Items.Add("Fields: " + mVideoDetails.fieldData);
			lstSummary.Items.Add("Key: " + (mVideoDetails.useAlpha ? "Yes" : "No"));
			lstSummary.Items.Add(mVideoDetails.specifyResolution ? String.Format("Size: {0} x {1}", mVideoDetails.width, mVideoDetails.height) : "Size: source");
			lstSummary.Items.Add(mVideoDetails.specifyFrameRate ? "Frame rate: " + mVideoDetails.exportFrameRate : "Frame rate: source");
			lstSummary.Items.Add("Audio: " + mAudioDetails.format);
			lstSummary.Items.Add(String.Format("Audio: {0} Hz, {1} bit, {2} channels", mAudioDetails.frequency, mAudioDetails.sampleSize, mAudioDetails.channels));
		}
	}

	/// <summary>
	/// The settings of a Targa export: which fields and whether the key goes in the alpha.
	/// </summary>
	public class TargaExportForm : Form
	{
		protected ComboBox cbxField = new ComboBox();
		protected CheckBox ckbAlpha = new CheckBox();

		public TargaExportForm()
		{
			Text = "Targa Export Settings";
			ClientSize = new Size(260, 110);
			StartPosition = FormStartPosition.CenterParent;
			Label text = new Label();
			text.Text = "Fields";
			text.SetBounds(8, 12, 60, 20);
			cbxField.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxField.Items.AddRange(Enum.GetNames(typeof(FieldData)));
			cbxField.SelectedIndex = 0;
			cbxField.SetBounds(70, 10, 180, 20);
			ckbAlpha.Text = "Export key in alpha";
			ckbAlpha.SetBounds(8, 40, 240, 20);
			Button ok = new Button(), cancel = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(94, 76, 75, 24);
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(175, 76, 75, 24);
			Controls.AddRange(new Control[] { text, cbxField, ckbAlpha, ok, cancel });
			// Enter and Esc work the same way as in the summary form.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The same index-to-FieldData rule as in the video form applies.
		/// </summary>
		public FieldData SourceFieldData { get { return (FieldData)cbxField.SelectedIndex; } set { cbxField.SelectedIndex = (int)value; } }
		public bool UseAlpha { get { return ckbAlpha.Checked; } set { ckbAlpha.Checked = value; } }
	}
}
