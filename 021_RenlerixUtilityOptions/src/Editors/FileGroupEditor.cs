using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Renlerix.Utility.ListBoxEx;

namespace Renlerix.Utility.Options.Editors
{
    /// <summary>
    /// Edits the files of a FileGroupOption in a FileGroupListBox dropped down from the grid.
    /// </summary>
    public class FileGroupEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
            {
                return value;
            }
            // The box edits copies, so the option keeps its list until the edited one is handed back.
            List<SelectableListItem> theItems = new List<SelectableListItem>();
            if (value is IList<SelectableListItem>)
            {
                foreach (SelectableListItem theItem in (IList<SelectableListItem>)value)
                {
                    theItems.Add(new SelectableListItem(theItem));
                }
            }
            FileGroupListBox theBox = new FileGroupListBox(theItems);
            editorService.DropDownControl(theBox);
            List<SelectableListItem> theResult = new List<SelectableListItem>();
            foreach (object theItem in theBox.Items)
            {
                theResult.Add(theItem as SelectableListItem);
            }
            return theResult;
        }
    }
}
