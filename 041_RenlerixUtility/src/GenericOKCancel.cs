using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// A dialog that hosts one control above OK and Cancel buttons. A GenericOKCancelControl gives
	/// the dialog its title and size.
	/// </summary>
	public class GenericOKCancel : Form
	{
		private Panel mPanel = new Panel();
		private FlowLayoutPanel mButtons = new FlowLayoutPanel();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private Control mControl;

		public GenericOKCancel()
		{
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			mButtons.FlowDirection = FlowDirection.RightToLeft;
			mButtons.Dock = DockStyle.Bottom;
			mButtons.Height = 36;
			mButtons.Controls.Add(btnCancel);
			mButtons.Controls.Add(btnOK);
			mPanel.Dock = DockStyle.Fill;
			Controls.Add(mPanel);
			Controls.Add(mButtons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// The hosted control; the dialog takes its size, and its title from a
		/// GenericOKCancelControl.
		/// </summary>
		public Control Control
		{
			get { return mControl; }
			set
			{
				mPanel.Controls.Clear();
				mControl = value;
				if (value == null)
					return;
				ClientSize = new Size(value.Width, value.Height + mButtons.Height);
				value.Dock = DockStyle.Fill;
				mPanel.Controls.Add(value);
				GenericOKCancelControl c = value as GenericOKCancelControl;
				if (c != null)
				{
					Text = c.DialogTitle;
					if (c.DialogIcon != null)
						Icon = c.DialogIcon;
				}
			}
		}

		/// <summary>
		/// False hides the OK and Cancel buttons, for controls that close the dialog themselves.
		/// </summary>
		public bool ShowOKCancel
		{
			get { return mButtons.Visible; }
			set { mButtons.Visible = value; }
		}
	}

	/// <summary>
	/// The base of a control shown in a GenericOKCancel: its title, icon and default size.
	/// </summary>
	public class GenericOKCancelControl : UserControl
	{
		protected Size mDefaultSize;
		protected Icon mIcon;
		private string mDialogTitle = "";

		public string DialogTitle
		{
			get { return mDialogTitle; }
			set { mDialogTitle = value; }
		}

		public Icon DialogIcon
		{
			get { return mIcon; }
		}
	}
}
