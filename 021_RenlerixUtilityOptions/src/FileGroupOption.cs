/*
 * Keeps a group of file paths as selectable list items and lets a caller select one of them.
 * SetValue takes a whole List of SelectableListItem, a single SelectableListItem, or any other
 * object whose string form is used as a path. A single item either selects the existing entry with
 * the same Name or is stored as a new one-item list through OptionValue. SelectedFilePath then
 * reads back the Name of the first selected entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;

using Renlerix.Utility;
using Renlerix.Utility.ListBoxEx;
using Renlerix.Utility.Options.Editors;
using Renlerix.Utility.Options.Converters;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// File Select Options
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(StringGroupConverter))]
    [Editor(typeof(FileGroupEditor), typeof(UITypeEditor))]
    public class FileGroupOption : StringGroupOption
    {
        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FileGroupOption()
        {
        }

        /// <summary>
        /// Used for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FileGroupOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Publics Methods

        /// <summary>
        /// Override GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No fields are declared here, so the base class writes all serialized data.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set the Value
        /// </summary>
        /// <param name="val"></param>
        public override void SetValue(object val)
        {
           // val must not be null, since GetType is called on it. The check is on the exact List
           // type, so only that type is passed straight to OptionValue.
           if (val.GetType() != typeof(List<SelectableListItem>))
            {
                bool TestForAlreadyInserted = false;
                if (val is SelectableListItem)
                {
                    SelectableListItem Item = val as SelectableListItem;
                    // Every entry whose Name matches is selected and all others are deselected, so
                    // if Names repeat, more than one entry can end up selected.
                    foreach (SelectableListItem itm in this.Values)
                    {
                        if (Item.Name == itm.Name)
                            {
                                itm.Selected = true;
                                TestForAlreadyInserted = true;
                            }
                            else
                                itm.Selected = false;
                    }
                    // A list with no matching Name, including an empty list, gets a new one-item
                    // list instead.
                    if (!TestForAlreadyInserted)
                    {
                        List<SelectableListItem> TempResult = new List<SelectableListItem>();
                        TempResult.Add(new SelectableListItem(Item.Name, Path.GetFileName(Item.Name), true));
                        OptionValue = TempResult;
                    }
                }
                else 
                {
                    List<SelectableListItem> TempResult = new List<SelectableListItem>();
                    // For example, the string C:\data\a.txt gives an item built from that full
                    // path, the file name a.txt and true.
                    TempResult.Add(new SelectableListItem(val.ToString(), Path.GetFileName(val.ToString()), true));
                    OptionValue = TempResult;
                }
            }
            else
                OptionValue = val;
        }
        #endregion

        #region Protected
        /// <summary>
        /// Class factory
        /// </summary>
        /// <returns>IOption object</returns>
        protected override IOption CreateNew()
        {
            return new FileGroupOption();
        }

        public string SelectedFilePath
        {
            get
            {
                IList<SelectableListItem> items = this.Values;
                // The first selected entry wins if several are selected.
                for (int iItem = 0; iItem < items.Count; iItem++)
                {
                    if (items[iItem].Selected)
                        return items[iItem].Name;
                }
                // Returned when the list is empty or has no selected entry.
                return string.Empty;
            }
        }
        #endregion
    }
}
