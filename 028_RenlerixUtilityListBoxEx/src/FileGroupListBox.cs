/*
 * Holds a list of files, where each item keeps the full path as Name and the bare file name as
 * ShowName. Add opens a multi-select file dialog and appends each chosen file. PListBox raises
 * ShowName on right-click or F2, and this class answers with a file dialog that replaces the
 * chosen entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
namespace Renlerix.Utility.ListBoxEx
{
    /// <summary>
    /// List box which contains a list of file paths
    /// </summary>
    public class FileGroupListBox : EnhancedListBox
    {
        public FileGroupListBox(IList<SelectableListItem> values)
        :base(values)
        {
            // PListBox raises ShowName on right-click or F2 with the row index.
            this.listBox1.ShowName += new NameDel(listBox1_ShowName);        
        }

        private void listBox1_ShowName(int index)
        {
            if (listBox1.SelectedItem is ListItem)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // Opens the dialog at the entry's current full path.
                dialog.FileName = (listBox1.SelectedItem as ListItem).Name;
                
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    // The entry is replaced by a new item, which starts with Selected set to
                    // false.
                    Items[index] = new SelectableListItem(dialog.FileName, Path.GetFileName(dialog.FileName));
                }
            }   
        }

        protected override void EnhancedListBox_AddButtonClicked()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                foreach (string fileName in dialog.FileNames)
                {
                    SelectableListItem item = new SelectableListItem(fileName, Path.GetFileName(fileName));
                    Items.Add(item);
                    // Each added file is selected in turn, so the last chosen file ends up
                    // selected and marked by the base handler.
                    SelectedItem = item;
                }
            }            
        }
    }
}
