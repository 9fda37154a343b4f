// Stand-in for the third-party ImageComboBox control: an owner-drawn combo box whose items show an
// image from its ImageList beside their text.
using System.Drawing;
using System.Windows.Forms;

namespace ImageComboBox
{
	public class ImageComboBoxItem
	{
		public ImageComboBoxItem(int imageIndex, string text, int indent)
		{
			ImageIndex = imageIndex;
			Text = text;
			Indent = indent;
		}

		public int ImageIndex { get; set; }
		public string Text { get; set; }
		public int Indent { get; set; }
		public override string ToString() { return Text; }
	}

	public class ImageComboBox : ComboBox
	{
		public ImageList ImageList { get; set; }
		public int Indent { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				ImageComboBoxItem item = Items[e.Index] as ImageComboBoxItem;
				int x = e.Bounds.Left + Indent;
				if (item != null && ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
				{
					ImageList.Draw(e.Graphics, x, e.Bounds.Top, item.ImageIndex);
					x += ImageList.ImageSize.Width + 2;
				}
				TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(x, e.Bounds.Top), e.ForeColor);
			}
			e.DrawFocusRectangle();
		}
	}
}
