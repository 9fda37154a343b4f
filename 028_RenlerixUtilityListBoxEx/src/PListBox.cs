using System;
using System.Drawing;
using System.Windows.Forms;
namespace Renlerix.Utility.ListBoxEx
{
    public delegate void NameDel(int index);

    /// <summary>
    /// A list box that draws its own rows and carries a hidden text box for in-place renaming.
    /// </summary>
    public class PListBox: ListBox
    {

        #region private field
        private const bool c_LabelEdit = true;
        #endregion

        #region public field
        public event NameDel ShowName;
        public event TextChangedDel SelectedItemTextChanged;
        public NTextBox tbox = new NTextBox();
        public bool LabelEdit = c_LabelEdit;
        #endregion

        #region Constructor
         /// <summary>
        /// Constructor
        /// </summary>
        public PListBox()
        {
            // ListBoxEx sets ScrollAlwaysVisible back to true after construction.
            this.ScrollAlwaysVisible = false;
            this.DrawMode = DrawMode.OwnerDrawVariable;
            tbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tbox.Hide();
            tbox.Tag = this;
            tbox.Leave += new EventHandler(tbox_Leave);
            this.Controls.Add(this.tbox);
          
        }
        #endregion

        #region private methods

        /// <summary>
        /// While the edit box is shown, focus goes to it; base.OnGotFocus is not called.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (tbox.Visible)
            {
                tbox.Focus();
            }
        }
        /// <summary>
        /// This method is called before the OnDrawItem message is called
		/// to specify the height of the item to be drawn.
        /// </summary>
		/// <param name="e">MeasureItemEventArgs</param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // In the designer the item size is left as the default.
            if (this.Site != null)
            {
                return;
            }
			
			if (e.Index > -1)
			{
				// Each row is a fixed 20 pixels high, spanning the full width.
				e.ItemHeight = 20;
                e.ItemWidth = this.Width;
			}

		}

		/// <summary>
		/// This is used to write the text into the list.  
		/// </summary>
		/// <param name="e">DrawItemEventArgs</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (this.Site != null)
			{
				return;
			}
			if (e.Index > -1)
			{ 
				string s = Items[e.Index].ToString();
				Rectangle r = e.Bounds;
				StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
				sf.LineAlignment = StringAlignment.Center;
				if ((e.State & DrawItemState.Selected) != 0) 
				{
					Graphics g = e.Graphics;
                    g.FillRectangle(SystemBrushes.Highlight, r);
                    g.DrawString(s, this.Font, SystemBrushes.HighlightText, r, sf);
				}
				else
				{ 
                    Graphics g = e.Graphics;
                    g.FillRectangle(SystemBrushes.Window, r);
                    g.DrawString(s, this.Font, SystemBrushes.WindowText, r, sf);
				}
			}
		} 

		/// <summary>
		/// OnMouseDown Overide for the Main Listbox
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            int index = this.IndexFromPoint(e.X, e.Y);
            // 65535 is checked as well as -1 as a "no item" result.
            if ((index != -1) && (index != 65535) && 
                (e.Button == MouseButtons.Right))
			{
                this.SelectedIndex = index;
                if (ShowName != null)
                {
                    ShowName(index);
                } 
 			} 
 			base.OnMouseDown(e);
		}

        /// <summary>
        /// Edits the Name of the Given Item
        /// </summary>
        /// <remarks>
        /// Textbox is Hidden by default unless invoked
        /// </remarks>
        /// <param name="index">The Index of the Item to edit</param>
        /// <param name="name">The Name to put the item in edit mode</param>
        public void EditName(int index, string name)
        {
            // Lays the edit box exactly over the item's row. index is stored so NTextBox can
            // restore or reselect that row afterwards.
            Rectangle r = this.GetItemRectangle(index);
            tbox.Location = new Point(r.X, r.Y);
            tbox.Size = new Size(r.Width, r.Height);
            tbox.Text = name;
            tbox.index = index;
            tbox.SelectAll();
            tbox.Show();
            tbox.Focus();
        }

        /// <summary>
        /// Highlights the Next ListItem
        /// </summary>
        public void HighlightNext()
        {
            // Stays on the last item instead of stepping past it.
            if (this.SelectedIndex < this.Items.Count - 1)
            {
                this.SelectedIndex++;
            }
        }

        /// <summary>
        /// Highlights the Previous ListItem
        /// </summary>
        public void HighlightPrevious()
        {
            // With no selection (-1) nothing changes; going before -1 makes the setter throw.
            if (this.SelectedIndex > -1)
            {
                this.SelectedIndex--;
            }
        }

		/// <param name="e">KeyEventArgs</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// F2 with nothing selected edits the first item; on an empty list it does nothing.
			if (e.KeyData == Keys.F2)
			{
				// Make sure that something is selected.
				int index = this.SelectedIndex;
				if ((index == -1) || (index == 65535))
				{
					if (this.Items.Count > 0)
					{
						index = 0;
					}
				}
				if ((index != -1) && (index != 65535))
				{ 
                    if (ShowName != null)
                    {
                        ShowName(index);
                    }
				}
			}
			else if (e.KeyCode == Keys.Down && e.Control == true)
			{
				// The move already updates the selection, and base.OnKeyDown then moves it again
				// as a plain Down key. The step back here cancels that, so the selection stays on
				// the moved item.
				MoveSelectedDown();
				if (this.SelectedIndex > 0)
				{
					this.SelectedIndex--;
				}

			}
			else if (e.KeyCode == Keys.Up && e.Control == true)
			{
				// Mirrors Ctrl+Down: this undoes the extra Up step that base.OnKeyDown applies.
				MoveSelectedUp();
				if (this.SelectedIndex < this.Items.Count - 1)
				{
					this.SelectedIndex++;
				}

			}
			base.OnKeyDown (e);
		}

		public void Clear()
		{ 
			Items.Clear();
		}

        /// <summary>
        /// Adds an Item of type ListItem to the Listbox
        /// </summary>
        /// <param name="item">The item to add</param>
        public void AddItem(ListItem item)
        {
            this.Items.Add(item);
        }

		public void MoveSelectedUp()
		{
			int index = this.SelectedIndex;
			if (index > 0)
			{
				object item = this.SelectedItem;
				index = this.SelectedIndex;
				// Remove then insert shifts the item by one place; SelectedIndex is set again
				// because the removal clears the selection.
				Items.RemoveAt(index);
				Items.Insert(index-1, item);
				this.SelectedIndex = index - 1;
			}
		}

		public void MoveSelectedDown()
		{
			int index = this.SelectedIndex;
			// With no selection the index is -1 and nothing is moved.
			if (index >= 0 && (index+1) < Items.Count)
			{
				object item = this.SelectedItem;
                Items.RemoveAt(index);
                Items.Insert(index + 1, item);
				this.SelectedIndex = index+1;
			}
		}

		/// <summary>
		/// Not subscribed, so only tbox_Leave reports edited text.
		/// </summary>
		private void tbox_TextChanged(object sender, EventArgs e)
		{
            if (SelectedItemTextChanged != null)
            {
                SelectedItemTextChanged(tbox.Text);
            }    
		}

		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void tbox_Leave(object sender, EventArgs e)
		{
            if (SelectedItemTextChanged != null)
            {
                SelectedItemTextChanged(tbox.Text);
            }        
		}
		#endregion
    }
}
