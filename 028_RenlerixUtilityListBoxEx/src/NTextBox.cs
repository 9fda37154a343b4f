/*
 * Text box that PListBox positions over a row for inline editing. PListBox stores itself in Tag
 * and the row number in index. Enter, or losing focus with non-blank text, closes the editor.
 * Escape, or blank text, restores the row's displayed text instead.
 */
using System;
using System.Windows.Forms;

namespace Renlerix.Utility.ListBoxEx
{
    public class NTextBox : System.Windows.Forms.TextBox
    {
        #region public field
        /// <summary>
        /// Row being edited. EditName sets it before the box is shown.
        /// </summary>
        public int index = -1;
        #endregion


        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == (char)(Keys.Return))
            {
                // Text made only of whitespace counts as empty.
                if (Text.Trim() == string.Empty)
                {
                    SetToDefault();
                }
                else
                {
                    SetItem(Text);
                }
            }
            if (e.KeyChar == (char)(Keys.Escape))
            {
                SetToDefault();
            }
        }

        private void SetToDefault()
        {
            // Restores the row's ToString text. Tag must be the owning ListBox and index must be a
            // valid row.
            Text = (Tag as ListBox).Items[index].ToString();
            this.Hide();
            (Tag as ListBox).SelectedIndex = index;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (Text.Trim() == string.Empty)
            {
                SetToDefault();
            }
            else
            {
                SetItem(Text);
            }
            base.OnLostFocus(e);
        }

        private void SetItem(string text)
        {
            // The text is not written here. PListBox passes the box's text on from its Leave
            // handler.
            this.Hide();
            (Tag as PListBox).SelectedIndex = index;
        }
    }
}
