/*
 * Reading Value opens a file dialog and returns the chosen path, or an empty string unless the
 * user confirms with OK.
 */
using System;
using System.Windows.Forms;
namespace Renlerix.Utility.ListBoxEx
{
    public class OpenFileBrowser : IBrowser
    { 
        #region IBrowser Members

        public string Value
        {
            get 
            {
                string fileName = String.Empty;
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "All files (*.*)|*.*";
                dialog.FilterIndex = 2;
                // Puts the process's current directory back after the dialog closes.
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = dialog.FileName;
                }
                return fileName;
            }
            set
            {             
            }
        }

        #endregion
    }
}
