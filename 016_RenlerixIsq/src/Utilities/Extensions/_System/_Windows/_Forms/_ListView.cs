using System.Windows.Forms;

namespace Renlerix.Isq.Utilities.Extensions._System._Windows._Forms
{
    public static class _ListView
    {
        /// <summary>
        /// Selects all <see cref="ListViewItem"/> instances in the list view
        /// </summary>
        /// <param name="listView">A <see cref="ListView"/> typed object</param>
        public static void SelectAll(this ListView listView)
        {
            // Each change of Selected raises the list view's selection events, once per item.
            foreach (ListViewItem item in listView.Items)
            {
                item.Selected = true;
            }
        }
    }
}
