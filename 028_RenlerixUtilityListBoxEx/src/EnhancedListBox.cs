/*
 * Keeps an ordered list of SelectableListItem entries, with Add left to subclasses and Remove,
 * Move Up, Move Down and renaming handled here. The constructor subscribes handlers to the button
 * and selection events that ListBoxEx raises. Every change of selection goes through
 * EnhancedListBox_SelectedItemChanged, which keeps the item's Selected flag equal to the list's
 * current selection. Items are compared by Equals, which matches on ShowName, so
 * GenerateDefaultValue treats two entries with the same display text as the same.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Renlerix.Utility.ListBoxEx
{
    public abstract class EnhancedListBox : ListBoxEx
    { 
        #region Constants
        /// <summary>
        /// Matches the -1 that ListBox uses for "nothing selected", and the base SelectedIndex
        /// setter maps any out-of-range value to it.
        /// </summary>
        private const int NoSelectedItemIndex = -1;
        /// <summary>
        /// Base text for new entries; derived lists add a number to it through
        /// GenerateDefaultValue.
        /// </summary>
        protected const string DefaultItemValue = "New Item";
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor for the List Box
        /// </summary>
        protected EnhancedListBox()
        { 
            this.SelectedIndex = NoSelectedItemIndex;
            this.AddButtonClicked += new ButtonClickedDel(EnhancedListBox_AddButtonClicked);
            this.MoveDownButtonClicked += new ButtonClickedDel(EnhancedListBox_MoveDownButtonClicked);
            this.MoveUpButtonClicked += new ButtonClickedDel(EnhancedListBox_MoveUpButtonClicked);
            this.SelectedItemChanged += new SelectedItemChangedDel(EnhancedListBox_SelectedItemChanged);
            this.SelectedItemTextChanged += new TextChangedDel(EnhancedListBox_SelectedItemTextChanged);
            this.RemoveButtonClicked += new ButtonClickedDel(EnhancedListBox_RemoveButtonClicked);        
        }

        /// <summary>
        /// The event handlers are already subscribed by this(), so each SelectedIndex set in the
        /// loop also updates the items' Selected flags. If several inputs are flagged Selected, the
        /// last one ends up selected.
        /// </summary>
        public EnhancedListBox(IList<SelectableListItem> values)
            : this()
        {
            // Suspends redrawing while the items are added one by one.
            this.listBox1.BeginUpdate();
            for (int i = 0; i < values.Count; i++)
            {
                this.Items.Add(values[i]);
                if (values[i].Selected == true)
                {
                    this.SelectedIndex = i;
                }
            }
            this.listBox1.EndUpdate();
        }

        /// <summary>
        /// Called for the Add button; each subclass decides how new items are created.
        /// </summary>
        protected abstract void EnhancedListBox_AddButtonClicked();

        #endregion

        #region Event Handlers
        private void EnhancedListBox_MoveUpButtonClicked()
        {
            // Nothing moves when the first row or no row is selected, so index - 1 is never
            // negative.
            if (this.SelectedIndex != 0 && this.SelectedIndex != NoSelectedItemIndex)
            {
                int index = this.SelectedIndex;
                SelectableListItem tmp = this.Items[index] as SelectableListItem;
                this.Items.RemoveAt(index);
                // The item is removed and reinserted one row higher, and the selection is set
                // again so it follows the item, e.g. index 2 goes to 1.
                this.Items.Insert(index - 1, tmp);
                this.SelectedIndex = index - 1;
            }
        }

        private void EnhancedListBox_MoveDownButtonClicked()
        {
            // With 3 items and index 2 selected, 2 < 2 is false, so the last row does not move.
            if (this.SelectedIndex < this.ItemCount - 1 && this.SelectedIndex != NoSelectedItemIndex)
            {
                int index = this.SelectedIndex;
                SelectableListItem tmp = this.Items[index] as SelectableListItem;
                this.Items.RemoveAt(index);
                this.Items.Insert(index + 1, tmp);
                this.SelectedIndex = index + 1;
            }
        }

        void EnhancedListBox_SelectedItemTextChanged(string name)
        {
            SelectableListItem itm = (Items[SelectedIndex] as SelectableListItem);
            itm.Name = name;
            itm.ShowName = name;
            // The index is saved first because removing the selected item changes SelectedIndex.
            int index = SelectedIndex;
            // The item is removed and reinserted in the same place so the list redraws it with the
            // new ShowName, which is what ToString returns.
            Items.RemoveAt(SelectedIndex);
            Items.Insert(index, itm);
        }


        void EnhancedListBox_SelectedItemChanged(object value)
        {
            // An empty list has no item to mark, so the selection is reset to none.
            if (ItemCount == 0)
            {
                SelectedIndex = NoSelectedItemIndex;
                return;
            }
            SelectableListItem itemSelected = value as SelectableListItem;
            if (itemSelected != null)
            {
                // find the previously selected and deselect it
                foreach (object item in Items)
                {
                    // This is a reference comparison, so every other object is cleared, including
                    // one that has the same ShowName.
                    if (itemSelected != item)
                    {
                        (item as SelectableListItem).Selected = false;
                    }
                }
                // IndexOf relies on Equals, so it returns the first row whose ShowName equals the
                // chosen item's.
                this.SelectedIndex = Items.IndexOf(itemSelected);
                itemSelected.Selected = true;
            }
        }

        private void EnhancedListBox_RemoveButtonClicked()
        {
            // Remove does nothing when no row is selected.
            if (this.SelectedIndex != NoSelectedItemIndex)
            {
                Items.RemoveAt(this.SelectedIndex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Generates the Default Value with a number at the end of it
        /// </summary>
        /// <param name="value">Name of the item</param>
        /// <returns>string</returns>
        protected string GenerateDefaultValue(string value)
        {
            // Tries suffixes 1, 2, 3 and so on until no existing item has that ShowName. With "New
            // Item 1" and "New Item 2" present, it returns "New Item 3". If only "New Item 2" is
            // present, it returns "New Item 1".
            string returnValue;
            int addedValue = 1;
            if (ItemCount > 0)
            {
                SelectableListItem searchVal;
                do
                {
                    returnValue = string.Format("{0} {1}", value, addedValue.ToString());
                    addedValue++;
                    // A new probe item is found by IndexOf only through SelectableListItem.Equals,
                    // which compares ShowName.
                    searchVal = new SelectableListItem(returnValue, returnValue);
                        
                } while (Items.IndexOf(searchVal) >= 0);
                
                return returnValue;
            }
            // An empty list skips the search, so the result is always "<value> 1".
            return value + " 1";
        }

        /// <summary>
        /// Generates the List Item for the Enhanced List
        /// </summary>
        /// <param name="value">Name of the Item</param>
        /// <returns>SelectableListItem</returns>
        protected ListItem GenerateListItem(string value)
        {
            // Uses the same text for the name and the displayed name. The item is built as a
            // SelectableListItem so that the base handlers can cast it.
            return new SelectableListItem(value, value);        
        }
        #endregion

    }
}
