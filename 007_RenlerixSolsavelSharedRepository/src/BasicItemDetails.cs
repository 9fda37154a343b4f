using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// The details panel of an item: its name, description, author and dates. Subclasses add their
	/// own fields in SetUpControls.
	/// </summary>
	public class BasicItemDetails : UserControl
	{
		protected Size mDefaultSize;
		private string mDialogTitle = "Details";
		private Label lblDetails;

		public BasicItemDetails()
		{
			lblDetails = new Label();
			lblDetails.Dock = DockStyle.Top;
			lblDetails.Height = 64;
			Controls.Add(lblDetails);
		}

		public string DialogTitle
		{
			get { return mDialogTitle; }
			set { mDialogTitle = value; Text = value; }
		}

		protected virtual void SetUpControls(BasicItem item)
		{
			lblDetails.Text = item == null ? "" : string.Format("{0}\n{1}\n{2}  {3:g}",
				item.Name, item.Description, item.UserName, item.DateCreated);
		}
	}
}
