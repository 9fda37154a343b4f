using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    // A string implementation for Options.
    // Note - this COULD have just been an XmlAttributeOption - but isn't because
    // it may be valuable to make a string the underlying representation.
    [Serializable]
    [TypeConverter(typeof(System.ComponentModel.StringConverter))]
    public class StringOption : Option
    {
        protected string mValue = string.Empty;

        // This function will construct an instance of us from a serialized
        // version of the data we.
        protected StringOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        public StringOption(Guid id)
        {
            OptionId = id;
        }

        public StringOption(Guid id, string name, string description)
            : base(id, name, description)
        {
        }
        public StringOption()
        {
        }

        public override int CompareTo(object o)
        {
            if (o is StringOption)
            {
                StringOption return_object = (StringOption)o;
                // mValue can be null, through the Value setter or a null descriptor value, and
                // calling CompareTo on it then throws.
                return mValue.CompareTo(return_object.mValue);
            }
            else if (o is DefaultOption)
            {
                DefaultOption d = o as DefaultOption;
                // This compares against the option the default wraps, so comparing a plain option
                // with a default of it works.
                return CompareTo(d.ReturnOption);
            }
            else
                throw new ArgumentException("object is wrong type");
        }


        // Sets an options value from string
        public override void SetValue(string val)
        {
            try
            {
                // This accepts null as it is. Only the OptionValue setter turns null into an empty
                // string.
                mValue = val;
            }
            catch (Exception) { }
        }
        // Converts to the "backend string representation -- can be ussed for "GetOptionValueForXml
        public virtual string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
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
                // A null value is stored as an empty string, so a StringOption never serializes
                // the null sentinel after this setter runs.
                if (value == null)
                {
                    Value = string.Empty;
                    return;
                }

                // This matches the exact type only. Any value that is not a string is dropped
                // without an error, and the old value stays.
                if (value.GetType() == typeof(string))
                {
                    Value = (string)value;
                }
                return;
            }
        }

        protected override IOption CreateNew()
        {
            return new StringOption();
        }
        public override string ToString()
        {
            // The string value stands in for the name, which changes what
            // OptionCollectionPropertyDescriptor.Name and the collection's summary show.
            return mValue;
        }

        // Simple on this one - it knows about string to string, so it returns that.
        public override TypeConverter GetTypeConverter()
        {
            return TypeDescriptor.GetConverter(this);
        }

    }
}
