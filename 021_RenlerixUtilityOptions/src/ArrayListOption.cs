/*
 * Keeps a list option as one ArrayList that text input fills by splitting on commas and ToString
 * turns back into comma-joined text, so entries that contain commas do not survive that round
 * trip. Comparison, serialization under the key "List" and copying all work from that one list.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// An option holding a list, such as the group ids of a job; as text its entries are joined
    /// by commas.
    /// </summary>
    [Serializable]
    public class ArrayListOption : Option
    {
        protected ArrayList mValue = new ArrayList();

        protected ArrayListOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mValue = (ArrayList)info.GetValue("List", typeof(ArrayList));
        }

        public ArrayListOption()
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("List", mValue);
        }

        public ArrayList Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // Null becomes an empty list, which ToString and CopyTo rely on.
                mValue = value ?? new ArrayList();
            }
        }

        public override object OptionValue
        {
            get
            {
                return mValue;
            }
            set
            {
                // A value that isn't an ArrayList casts to null and so clears the list.
                Value = value as ArrayList;
            }
        }

        public override void SetValue(string val)
        {
            mValue = new ArrayList();
            if (!string.IsNullOrEmpty(val))
            {
                // Entries are kept as strings: "a,,b" gives three, the middle one empty.
                mValue.AddRange(val.Split(','));
            }
        }

        public override int CompareTo(object obj)
        {
            ArrayListOption theOther = obj as ArrayListOption;
            if (theOther == null)
            {
                throw new ArgumentException("object is wrong type");
            }
            // Compares the joined text, so [1,2] and ["1,2"] rank equal.
            return ToString().CompareTo(theOther.ToString());
        }

        public override string ToString()
        {
            string[] theEntries = new string[mValue.Count];
            for (int indx = 0; indx < mValue.Count; indx++)
            {
                theEntries[indx] = Convert.ToString(mValue[indx]);
            }
            return string.Join(",", theEntries);
        }

        protected override void CopyTo(IOption theCopy)
        {
            base.CopyTo(theCopy);
            // Clone is shallow: the copy gets its own list holding the same entries.
            theCopy.OptionValue = mValue.Clone();
        }

        protected override IOption CreateNew()
        {
            return new ArrayListOption();
        }
    }
}
