/*
 * Holds free-text entries. Add creates a uniquely numbered "New Item" entry and selects it.
 * Right-click or F2 opens the inline editor filled with the item's Name, and the edited text comes
 * back through the base class's rename handler.
 */
using System.Collections.Generic;
namespace Renlerix.Utility.ListBoxEx
{
    public class StringGroupListBox : EnhancedListBox
    {
        #region Constructors
        public StringGroupListBox(IList<SelectableListItem> values)
            : base(values)
        {
            this.listBox1.ShowName += new NameDel(listBox1_ShowName);
        }
        #endregion

        #region Methods
        void listBox1_ShowName(int index)
        {
            if (this.listBox1.SelectedItem is ListItem)
            {
                this.listBox1.EditName(index, (this.listBox1.SelectedItem as ListItem).Name);
            }

        }
        protected override void EnhancedListBox_AddButtonClicked()
        {
            // With "New Item 1" already present, this gives "New Item 2".
            string value = GenerateDefaultValue(EnhancedListBox.DefaultItemValue);
            ListItem itm = GenerateListItem(value);
            Items.Add(itm);
            // Selecting the new item makes the base handler mark it Selected and clear the others.
            SelectedItem = itm;
        }
        #endregion

    }
}
