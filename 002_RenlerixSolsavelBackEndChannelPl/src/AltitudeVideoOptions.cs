/*
 * Adds record settings for an Altitude video input to the base VideoOptions panel, as five rows of
 * a label and a control. The properties read and write the controls directly and clamp the data
 * rate and thumbnail frame. SetupRecordControl copies a record bundle's values into the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// The options of an Altitude video record input: beside name and description, the file
	/// type, bit depth, compression and its data rate, and the thumbnail frame.
	/// </summary>
	public class AltitudeVideoOptions : VideoOptions
	{
		protected ComboBox cbxFileType = new ComboBox();
		protected ComboBox cbxBitDepth = new ComboBox();
		protected CheckBox ckbCompress = new CheckBox();
		protected NumericUpDown numDataRate = new NumericUpDown();
		protected NumericUpDown numThumbnailFrame = new NumericUpDown();

		public AltitudeVideoOptions()
		{
			cbxFileType.DropDownStyle = cbxBitDepth.DropDownStyle = ComboBoxStyle.DropDownList;
			// FileType is the index into this list: 0 is Fill, 1 is Fill and key, 2 is Key.
			cbxFileType.Items.AddRange(new object[] { "Fill", "Fill and key", "Key" });
			cbxFileType.SelectedIndex = 0;
			cbxBitDepth.Items.AddRange(new object[] { "8", "10" });
			cbxBitDepth.SelectedIndex = 0;
			ckbCompress.Text = "Compress video";
			ckbCompress.Checked = true;
			numDataRate.Minimum = AltitudeRecordBundle.MinimumDataRate;
			numDataRate.Maximum = AltitudeRecordBundle.MaximumDataRate;
			// 800 has to lie between the bundle's minimum and maximum data rates, or setting Value
			// throws.
			numDataRate.Value = 800;
			numThumbnailFrame.Maximum = int.MaxValue;
			// The handler fires only on later changes. The data rate field starts enabled because
			// compression starts checked.
			ckbCompress.CheckedChanged += delegate { numDataRate.Enabled = ckbCompress.Checked; };
			AddRow(0, "File type:", cbxFileType);
			AddRow(1, "Bit depth:", cbxBitDepth);
			AddRow(2, "", ckbCompress);
			AddRow(3, "Data rate:", numDataRate);
			AddRow(4, "Thumbnail:", numThumbnailFrame);
		}

		protected void AddRow(int row, string label, Control control)
		{
			Label text = new Label();
			text.Text = label;
			// Rows are 28 px apart starting at y 64, with each label 3 px below its control: row 2
			// puts the label at y 123 and the control at y 120.
			text.Location = new Point(8, 67 + row * 28);
			text.AutoSize = true;
			control.Location = new Point(88, 64 + row * 28);
			control.Width = 160;
			Controls.Add(text);
			Controls.Add(control);
		}

		public int FileType { get { return cbxFileType.SelectedIndex; } set { cbxFileType.SelectedIndex = value; } }
		/// <summary>
		/// Read back by parsing the selected text, so the value is 8 or 10.
		/// </summary>
		public int BitDepth { get { return int.Parse((string)cbxBitDepth.SelectedItem); } set { cbxBitDepth.SelectedItem = value.ToString(); } }
		public bool CompressVideo { get { return ckbCompress.Checked; } set { ckbCompress.Checked = value; } }
		/// <summary>
		/// Clamped into the allowed range, so a value above MaximumDataRate shows as the maximum. A
		/// negative thumbnail frame below shows as 0.
		/// </summary>
		public int DataRate { get { return (int)numDataRate.Value; } set { numDataRate.Value = Math.Max(numDataRate.Minimum, Math.Min(numDataRate.Maximum, value)); } }
		public long ThumbnailFrame { get { return (long)numThumbnailFrame.Value; } set { numThumbnailFrame.Value = Math.Max(0, value); } }

		/// <summary>
		/// Shows the settings of the channel's current record configuration; nothing when there is none.
		/// </summary>
		public void SetupRecordControl(AltitudeRecordBundle bundle)
		{
			if (bundle == null)
				return;
			FileType = bundle.FileType;
			BitDepth = bundle.BitDepth;
			CompressVideo = bundle.CompressVideo;
			DataRate = bundle.DataRate;
			ThumbnailFrame = bundle.ThumbnailFrame;
		}
	}
}
