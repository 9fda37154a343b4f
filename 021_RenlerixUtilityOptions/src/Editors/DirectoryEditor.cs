using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Renlerix.Utility.Options.Editors
{
    /// <summary>
    /// Picks a folder for a DirectoryOption in a property grid.
    /// </summary>
    public class DirectoryEditor : FolderNameEditor
    {
        /// <summary>
        /// Uses FolderBrowserDialog, as the other folder pickers here do; Mono's FolderNameEditor
        /// browser throws NotImplementedException from ShowDialog.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog theDialog = new FolderBrowserDialog())
            {
                theDialog.SelectedPath = Convert.ToString(value);
                return theDialog.ShowDialog() == DialogResult.OK ? theDialog.SelectedPath : value;
            }
        }
    }
}
