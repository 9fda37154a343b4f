using System;
using System.Collections.Generic;

using Infragistics.Win.UltraWinExplorerBar;

namespace Renlerix.Isq.Utilities.Configuration
{
    /// <summary>
    /// The group key and text are both the group name, so the name must be unique within the
    /// explorer bar.
    /// </summary>
    public class ItemGroup : UltraExplorerBarGroup
    {
        /// <summary>
        /// Returns a new copy on each call; adding to or removing from the array does not change
        /// the group.
        /// </summary>
        internal new Item[] Items
        {
            get
            {
                // Instantiate the list
                Item[] items = new Item[base.Items.Count];

                // Populate the buckets
                base.Items.CopyTo(items, 0);

                // Return the bucket
                return items;
            }
        }

        public ItemGroup(string groupName)
        {
            // Set the group name as the key
            this.Key = groupName;

            // Set the text
            this.Text = groupName;
        }

        public ItemGroup(string groupName, bool visible) : this(groupName)
        {
            // Set the default visibility state
            this.Visible = visible;
        }

        /// <summary>
        /// Adding an item already in the group is a no-op, so repeated setup does not duplicate
        /// entries.
        /// </summary>
        public void AddItem(Item item)
        {
            // If the items doesn't already contain the item then add
            if (!base.Items.Contains(item))
                base.Items.Add(item);
        }
    }
}
