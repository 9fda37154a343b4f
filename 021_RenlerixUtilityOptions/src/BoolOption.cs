using System;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// Type of option that represents a boolean value
    /// </summary>
    [Serializable]
    public class BoolOption : Option
    {
        /// <summary>
        /// Used for serialization
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">serialization context</param>
        protected BoolOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">id of this option</param>
        /// <param name="name">name of this option</param>
        /// <param name="description">option description</param>
        public BoolOption(Guid id, string name, string description)
            : base(id, name, description)
        {
            mValue = false;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BoolOption()
            : base()
        {
            // Starts as false, so text that never parses leaves the option false.
            mValue = false;
        }

        /// <summary>
        /// Set the value of this option given a string value...
        /// </summary>
        /// <param name="val"></param>
        public override void SetValue(string val)
        {
            try
            {
                // bool.Parse accepts "True" or "False" in any case, with surrounding white space;
                // null or other text throws, and the catch keeps the previous value.
                mValue = bool.Parse(val);
            }
            catch (Exception)
            {
                // if the string is an invalid value, parse will throw...
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        public bool Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// Create a string version of this option's value
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives "True" or "False", which SetValue parses back to the same value.
            return mValue.ToString();
        }

        /// <summary>
        /// Value interface
        /// </summary>
        public override object OptionValue
        {
            get { return mValue; }
            set
            {
                // Null is ignored and the current value is kept.
                if (value == null) return;
                if (value.GetType() == typeof(bool))
                {
                    mValue = (bool)value;
                    return;
                }
                try
                {
                    // Other objects go through their text form: "true" sets true, while "1" or
                    // "yes" leave the value as it was.
                    mValue = bool.Parse(value.ToString());
                }
                catch (Exception)
                {
                    // if the string is an invalid value, parse will throw...
                }
            }
        }

        #region Protected Methods

        /// <summary>
        /// Class factory
        /// </summary>
        /// <returns>IOption</returns>
        protected override IOption CreateNew()
        {
            return new BoolOption();
        }

        /// <summary>
        /// Table Friendly Value
        /// </summary>
        public override object TableValue
        {
            get { return mValue; }
        }

        /// <summary>
        /// Used internally for comparing this value
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override int CompareTo(object o)
        {
            // Null and any other type reach the ArgumentException below.
            if (o is BoolOption)
            {
                BoolOption copy = o as BoolOption;
                // false sorts before true: false.CompareTo(true) is -1.
                return mValue.CompareTo(copy.mValue);
            }
            else if (o is DefaultOption)
            {
                DefaultOption other = o as DefaultOption;
                // A DefaultOption is compared through its ReturnOption, which must itself be a
                // BoolOption or DefaultOption, or an ArgumentException is thrown.
                return this.CompareTo(other.ReturnOption);
            }
            else
                throw new ArgumentException("object is wrong type");
        }

        #endregion

        #region Private Member Data

        /// <summary>
        /// Mutable value
        /// </summary>
        protected bool mValue;

        #endregion
    }
}
