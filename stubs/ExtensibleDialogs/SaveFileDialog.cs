// Stand-in for the third-party ExtensibleDialogs library: a save-file dialog that hosts the caller's
// own control beside the file name. This plain version is a form with a path box, a type list made
// from the filter ("Name\0pattern\0...\0\0") and the hosted control; it raises SelectionChanged when
// the path changes and TypeChanged (1-based index) when the type changes.
using System;
using System.IO;
using System.Windows.Forms;

namespace ExtensibleDialogs
{
	public class SaveFileDialog
	{
		public delegate void SelectionChangedHandler(string path);
		public delegate void TypeChangedHandler(int index);

		public event SelectionChangedHandler SelectionChanged;
		public event TypeChangedHandler TypeChanged;

		readonly Form mForm = new Form();
		readonly TextBox mPath = new TextBox();
		readonly ComboBox mTypes = new ComboBox();
		readonly Form mOwner;

		public SaveFileDialog(string defaultExtension, string fileName, string filter, Control extension, Form owner, int typeIndex)
		{
			mOwner = owner;
			mForm.Text = "Save As";
			mForm.Width = 520;
			mTypes.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] parts = filter.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i + 1 < parts.Length; i += 2)
				mTypes.Items.Add(parts[i]);
			mPath.Text = fileName;
			mPath.Dock = DockStyle.Top;
			mTypes.Dock = DockStyle.Top;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 32;
			Button ok = new Button(), cancel = new Button();
			ok.Text = "Save";
			ok.DialogResult = DialogResult.OK;
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			mForm.AcceptButton = ok;
			mForm.CancelButton = cancel;
			if (extension != null)
			{
				extension.Dock = DockStyle.Fill;
				mForm.Controls.Add(extension);
				mForm.Height = extension.Height + 120;
			}
			mForm.Controls.Add(mTypes);
			mForm.Controls.Add(mPath);
			mForm.Controls.Add(buttons);
			mPath.TextChanged += delegate { if (SelectionChanged != null) SelectionChanged(mPath.Text); };
			mTypes.SelectedIndexChanged += delegate { if (TypeChanged != null) TypeChanged(mTypes.SelectedIndex + 1); };
			SetFileTypeIndex(typeIndex);
		}

		public void SetFileTypeIndex(int index)
		{
			if (index >= 1 && index <= mTypes.Items.Count)
				mTypes.SelectedIndex = index - 1;
		}

		public bool Show()
		{
			return mForm.ShowDialog(mOwner) == DialogResult.OK && mPath.Text.Length > 0;
		}

		public string SelectedPath { get { return Path.GetFullPath(mPath.Text); } }
		public string FileTitle { get { return Path.GetFileNameWithoutExtension(mPath.Text); } }
	}
}
