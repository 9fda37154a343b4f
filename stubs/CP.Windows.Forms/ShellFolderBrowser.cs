// Stand-in for CP.Windows.Forms.ShellFolderBrowser, the shell's folder and computer browse dialog,
// which can't be had here. It holds only the members ServerAddressControl calls: a small dialog
// with the title, in which the computer or folder name is typed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CP.Windows.Forms
{
	[Flags]
	public enum BrowseFlags
	{
		Validate = 0x20,
		NewDialogStyle = 0x40,
		NoNewFolderButton = 0x200,
		BrowseForComputer = 0x1000
	}

	public class ShellFolderBrowser
	{
		public BrowseFlags BrowseFlags { get; set; }

		public string Title { get; set; }

		/// <summary>
		/// The name chosen in the last dialog that was closed with OK.
		/// </summary>
		public string FolderDisplayName { get; private set; }

		/// <summary>
		/// True when the dialog is closed with OK and a name; Validate also needs a name.
		/// </summary>
		public bool ShowDialog(IWin32Window owner)
		{
			using (Form theForm = new Form())
			{
				TextBox theName = new TextBox { Location = new Point(8, 8), Width = 260 };
				Button theOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 40) };
				Button theCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(194, 40) };
				theForm.Text = Title;
				theForm.ClientSize = new Size(276, 72);
				theForm.FormBorderStyle = FormBorderStyle.FixedDialog;
				theForm.AcceptButton = theOk;
				theForm.CancelButton = theCancel;
				theForm.Controls.AddRange(new Control[] { theName, theOk, theCancel });
				if (theForm.ShowDialog(owner) != DialogResult.OK || theName.Text.Trim().Length == 0)
				{
					return false;
				}
				FolderDisplayName = theName.Text.Trim();
				return true;
			}
		}
	}
}
