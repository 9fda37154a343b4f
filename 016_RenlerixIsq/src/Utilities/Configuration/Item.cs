using System.Drawing;

namespace Renlerix.Isq.Utilities.Configuration
{
    /// <summary>
    /// An entry of a configuration dialog's bar that shows one page.
    /// </summary>
    public class Item : ItemBase
    {
        private DialogControl mDialogControl;

        public DialogControl DialogControl
        {
            get
            {
                return mDialogControl;
            }
        }

        public Item(string text, DialogControl dialogControl, Image icon = null)
        {
            this.Key = text;

            this.Text = text;

            mDialogControl = dialogControl;

            this.Settings.AppearancesSmall.Appearance.Image = icon;
        }
    }
}
