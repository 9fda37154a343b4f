using System;
using System.Windows.Forms;

namespace Renlerix.Utility.ListBoxEx
{
    /// <summary>
    /// A list entry with an internal Name, a displayed ShowName and a Guid ID. The Name and
    /// ShowName setters turn null into an empty string.
    /// </summary>
    [Serializable]
    public class ListItem : ICloneable 
	{
        protected string mName;
        protected string mShowName;
        protected Guid mID;

        /// <summary>
        /// The Actual Name member of this listitem
        /// </summary>
        public string Name
        {
            get { return mName; }
            set
            {
                if (value != null)
                {
                    mName = value;
                }
                else
                {
                    mName = "";
                }
            }
        }

        /// <summary>
        /// Sets the ShowName member of this listitem, and what will be displayed
        /// in the Listbox
        /// </summary>
        public string ShowName
        {
            get { return mShowName; }
            set
            {
                if (value != null)
                {
                    mShowName = value;
                }
                else
                {
                    mShowName = "";
                }
            }
        }

        /// <summary>
        /// The Unique Identifier for this listitem
        /// </summary>
        public Guid ID
        {
            get { return mID; }
            set
            {
                mID = value;
            }
        }
		/// <summary>
		/// Constructor
		/// </summary>
		public ListItem() 
		{
        }

        /// <summary>
        /// Constructor, Passes the Name and Display Name of the Item.  
        /// Use this constructor to create a ListItem
        /// </summary>
        /// <param name="name">internal name of the item</param>
        /// <param name="displayName">the name to display</param>
        public ListItem(string name, string displayName)
        {
            // The properties are assigned here, so null arguments become empty strings.
            Name = name;
            ShowName = displayName;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listItem">the item to copy</param>
        public ListItem(ListItem listItem)
        {
            ID = listItem.ID;
            Name = listItem.Name;
            ShowName = listItem.ShowName;
        }
        /// <summary>
		/// Display to the Screen the Name
		/// </summary>
		/// <returns>the display name</returns>
		public override string ToString() 
		{
            // The list draws entries using this text.
            return mShowName;
		}

        /// <summary>
        /// The copy shares the ID, so SetSelectedByID cannot tell a clone from its source.
        /// </summary>
        public object Clone()
        {
            return new ListItem(this);
        }
	}

    /// <summary>
    /// An entry that also records whether it is the selected one; EnhancedListBox keeps at most one
    /// flag set.
    /// </summary>
    [Serializable]
	public class SelectableListItem: ListItem, ICloneable, IComparable 
	{
		private bool selected;
		public SelectableListItem()
		:base()
		{
			selected = false;
		}
        /// <summary>
        /// Constructor, Passes the Name and Display Name of the Item.  
        /// Use this constructor to create a ListItem
        /// </summary>
        /// <param name="name">internal name of the item</param>
        /// <param name="displayName">the name to display</param>
        public SelectableListItem(string name, string displayName)
        :base(name, displayName)
        {
            selected = false;
        }
        /// <summary>
        /// Constructor, Passes the Name and Display Name of the Item.  
        /// Use this constructor to create a ListItem
        /// </summary>
        /// <param name="name">internal name of the item</param>
        /// <param name="displayName">the name to display</param>
        /// <param name="selected">Value of Selected</param>
        public SelectableListItem(string name, string displayName, bool selected)
            : base(name, displayName)
        {
            this.selected = selected;
        }
        public SelectableListItem(SelectableListItem listItem)
            :base(listItem)
        {
            Selected = listItem.Selected;
        }
        /// <summary>
        /// Ordering uses ShowName only. A null or non-SelectableListItem argument sorts after,
        /// returning -1.
        /// </summary>
        public int CompareTo(object value)
        {
            SelectableListItem compObj = value as SelectableListItem;
            if (compObj == null)
            {
                return -1;
            }
            return mShowName.CompareTo(compObj.ShowName);
        }

        /// <summary>
        /// Equality means an equal ShowName, so IndexOf in GenerateDefaultValue finds entries by
        /// display text. GetHashCode is not overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.CompareTo(obj) == 0;
        }
		public bool Selected
		{ 
			get { return selected; }
			set { selected = value; }
		}

        /// <summary>
        /// Hides ListItem.Clone, so a call through ICloneable or a ListItem reference returns a
        /// plain ListItem.
        /// </summary>
        public new object Clone()
        {
            return new SelectableListItem(this);
        }
	}
}
