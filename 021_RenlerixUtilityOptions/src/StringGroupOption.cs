/*
 * Holds a list of selectable entries as one option value and moves it between three forms: the
 * live list, the delimiter-joined text of the entry names, and the whole entries under the
 * serialization key "Items". Text only ever yields entries that all start selected. Copies made
 * through CopyTo get their own entry objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Renlerix.Utility.ListBoxEx;
using Renlerix.Utility.Options.Converters;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// A list of entries of which one may be selected; as text the entries are joined by
    /// StringGroupConverter.Delimiter.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(StringGroupConverter))]
    public class StringGroupOption : Option
    {
        /// <summary>
        /// The live list. Values and the OptionValue getter hand out this same instance, so a
        /// caller's changes show up in the option.
        /// </summary>
        protected List<SelectableListItem> mValues = new List<SelectableListItem>();

        #region Constructor

        public StringGroupOption()
        {
        }

        /// <summary>
        /// The entries travel whole under "Items", as the text value keeps only their names.
        /// </summary>
        protected StringGroupOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must use the same key that GetObjectData writes. The base constructor has already
            // restored the base state.
            mValues = (List<SelectableListItem>)info.GetValue("Items", typeof(List<SelectableListItem>));
        }

        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Items", mValues);
        }

        public IList<SelectableListItem> Values
        {
            get
            {
                return mValues;
            }
        }

        public override object OptionValue
        {
            get
            {
                return mValues;
            }
            set
            {
                // Only a List<SelectableListItem> is kept. Any other value, including null or
                // another IList type, leaves the option with an empty list.
                mValues = (value as List<SelectableListItem>) ?? new List<SelectableListItem>();
            }
        }

        /// <summary>
        /// Splits the text on the delimiter; every entry starts selected, as the converter makes
        /// them.
        /// </summary>
        public override void SetValue(string val)
        {
            mValues = new List<SelectableListItem>();
            // Null or empty text gives no entries, not a single entry with an empty name.
            if (string.IsNullOrEmpty(val))
            {
                return;
            }
            // Split keeps empty pieces, so two delimiters in a row add an entry whose name is
            // empty.
            foreach (string theEntry in val.Split(Convert.ToChar(StringGroupConverter.Delimiter)))
            {
                mValues.Add(new SelectableListItem(theEntry, theEntry, true));
            }
        }

        public override void SetValue(object val)
        {
            // A matching list is taken as it is, with no copy. Anything else goes through its text
            // form, so each entry comes back selected.
            if (val is List<SelectableListItem>)
            {
                OptionValue = val;
            }
            else
            {
                SetValue(val.ToString());
            }
        }

        public override TypeConverter GetTypeConverter()
        {
            return TypeDescriptor.GetConverter(this);
        }

        public override int CompareTo(object obj)
        {
            StringGroupOption theOther = obj as StringGroupOption;
            if (theOther == null)
            {
                throw new ArgumentException("object is wrong type");
            }
            // Compares only the joined names, using the current culture. Two groups with the same
            // names compare equal whatever is selected in them.
            return ToString().CompareTo(theOther.ToString());
        }

        /// <summary>
        /// The entries' names joined by the delimiter.
        /// </summary>
        public override string ToString()
        {
            List<string> theNames = new List<string>();
            foreach (SelectableListItem theItem in mValues)
            {
                theNames.Add(theItem.Name);
            }
            // Selection state is dropped, so SetValue(ToString()) gives back the names with every
            // entry selected.
            return string.Join(StringGroupConverter.Delimiter, theNames.ToArray());
        }

        protected override void CopyTo(IOption theCopy)
        {
            base.CopyTo(theCopy);
            // Each entry is cloned so that the copy and this option never share entry objects.
            List<SelectableListItem> theItems = new List<SelectableListItem>();
            foreach (SelectableListItem theItem in mValues)
            {
                theItems.Add(new SelectableListItem(theItem));
            }
            theCopy.OptionValue = theItems;
        }

        protected override IOption CreateNew()
        {
            return new StringGroupOption();
        }
    }
}
