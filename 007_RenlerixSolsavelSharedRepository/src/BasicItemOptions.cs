using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// The name and description boxes of a new element. Subclasses build their own element type
	/// from them through Item.
	/// </summary>
	public class BasicItemOptions : UserControl
	{
		protected TextBox txtName;
		protected TextBox txtDescription;
		private Label lblName;
		private Label lblDescription;

		public BasicItemOptions()
		{
			lblName = new Label();
			lblName.Text = "Name:";
			lblName.Location = new Point(8, 11);
			lblName.AutoSize = true;
			txtName = new TextBox();
			txtName.Location = new Point(88, 8);
			txtName.Width = 264;
			lblDescription = new Label();
			lblDescription.Text = "Description:";
			lblDescription.Location = new Point(8, 39);
			lblDescription.AutoSize = true;
			txtDescription = new TextBox();
			txtDescription.Location = new Point(88, 36);
			txtDescription.Width = 264;
			Controls.AddRange(new Control[] { lblName, txtName, lblDescription, txtDescription });
		}

		public string ItemName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		public string Description
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

		/// <summary>
		/// A plain element named and described by the boxes.
		/// </summary>
		public virtual Element Item
		{
			get
			{
				Element e = new Element();
				e.Name = txtName.Text;
				e.Description = txtDescription.Text;
				return e;
			}
			set
			{
				if (value != null)
				{
					txtName.Text = value.Name;
					txtDescription.Text = value.Description;
				}
			}
		}
	}
}
