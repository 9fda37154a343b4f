/*
 * Lays out the entry fields for a new element as five labelled rows and a create-group check box.
 * Each field's value is exposed as a property that reads and writes the control directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// The fields of a newly added element: name, description, a user-defined group ID, the
	/// expiration date, the virtual channel, and whether a new group is made for it.
	/// </summary>
	public class BasicAddElementControl : UserControl
	{
		private TextBox txtName = new TextBox();
		private TextBox txtDescription = new TextBox();
		private TextBox txtUserDefinedID = new TextBox();
		private TextBox txtVirtualChannel = new TextBox();
		private DateTimePicker dtExpiration = new DateTimePicker();
		private CheckBox chkNewGroup = new CheckBox();

		public BasicAddElementControl()
		{
			// Labels and controls are paired by index, so the two arrays must keep the same length
			// and order.
			string[] labels = { "Name:", "Description:", "ID:", "Expires:", "Channel:" };
			Control[] boxes = { txtName, txtDescription, txtUserDefinedID, dtExpiration, txtVirtualChannel };
			for (int i = 0; i < labels.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.AutoSize = true;
				// Each row sits 24 pixels below the previous one, with the label 3 pixels lower
				// than its box so the text lines up. For example, row 3 (Expires) puts its label
				// at 11 + 72 = 83 and the date picker at 80.
				label.Location = new Point(8, 11 + i * 24);
				boxes[i].Location = new Point(88, 8 + i * 24);
				boxes[i].Width = 200;
				Controls.Add(label);
				Controls.Add(boxes[i]);
			}
			chkNewGroup.Text = "Create group";
			// Y 56 is row 2, the ID row, and x 296 lies just past that box's right edge at 88 +
			// 200 = 288.
			chkNewGroup.Location = new Point(296, 56);
			Controls.Add(chkNewGroup);
		}

		public string ElementName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		public string Description
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

		public string UserDefinedID
		{
			get { return txtUserDefinedID.Text; }
			set { txtUserDefinedID.Text = value; }
		}

		public DateTime ExpirationDate
		{
			get { return dtExpiration.Value; }
			set { dtExpiration.Value = value; }
		}

		public string CamioVirtualChannel
		{
			get { return txtVirtualChannel.Text; }
			set { txtVirtualChannel.Text = value; }
		}

		public bool NewGroup
		{
			get { return chkNewGroup.Checked; }
			set { chkNewGroup.Checked = value; }
		}

		/// <summary>
		/// Hiding the box leaves NewGroup readable, returning whatever Checked was.
		/// </summary>
		public bool ShowCreateGroupCheck
		{
			get { return chkNewGroup.Visible; }
			set { chkNewGroup.Visible = value; }
		}
	}
}
