using System;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// A text box that takes whole numbers only (NumEditType.AnyInt: digits and a leading minus).
	/// </summary>
	public class NumEdit : TextBox
	{
		public enum NumEditType
		{
			AnyInt
		}

		private NumEditType mInputType = NumEditType.AnyInt;

		public NumEditType InputType
		{
			get { return mInputType; }
			set { mInputType = value; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			bool allowed = char.IsDigit(c) || char.IsControl(c) || (c == '-' && SelectionStart == 0);
			if (!allowed)
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
