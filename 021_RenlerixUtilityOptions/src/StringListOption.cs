using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Renlerix.Utility.Options
{
    [Serializable()]
    [TypeConverter(typeof(StringListOptionTypeConverter))]
	public class StringListOption : StringOption,ISerializable
	{
        protected Hashtable mStringObjectMap;

		protected object mObjectValue;

        #region Standard Serialization
		//Used for file serialization.  This is the constructor that allows an option
		//to be deserialized from a file.  (Basically this is how you instantiate
		//an object from its' serialized version...
#if (PocketPC)
#else
		protected StringListOption(SerializationInfo info, StreamingContext context )
			:base(info, context)
		{
			mObjectValue = info.GetValue("Obj",typeof(object));
			mStringObjectMap = info.GetValue("Strings",typeof(Hashtable)) as Hashtable;
			mValue = info.GetString("Value");
		}

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			base.GetObjectData(info,context);
			info.AddValue("Obj",mObjectValue);
			info.AddValue("Strings",mStringObjectMap);
        }  
#endif     
#endregion

        #region Constructors

        public StringListOption(Type enumerationType)
        {
            mStringObjectMap = new Hashtable();
            if (enumerationType == null)
            {
                throw new Exception("Invalid arguments, need enumeration type");
            }
            foreach(object o in Enum.GetValues(enumerationType))
            {
                mStringObjectMap[Enum.GetName(enumerationType, o)] = o;
            }
        }
		public StringListOption(ArrayList validStrings, ArrayList objectMap)
		{
			if (validStrings.Count == objectMap.Count) 
			{
				mStringObjectMap = new Hashtable();
				for (int i = 0; i < validStrings.Count; i++) 
				{      
					mStringObjectMap[validStrings[i]] = objectMap[i];
				}
			}
		}

        [Browsable(false)]
        public override System.ComponentModel.TypeConverter GetTypeConverter()
        {
            return TypeDescriptor.GetConverter(this);
        }

        public StringListOption(Hashtable stringObjectMap)
        {
            mStringObjectMap = stringObjectMap;
        }
        #endregion

        public override void SetValue(string val)
        {
            
            if (mStringObjectMap == null)
            {
                return;
            }
            if (mStringObjectMap.ContainsKey(val))
            {
                mValue = val;
                mObjectValue = mStringObjectMap[val];
            }
        }

        [TypeConverter(typeof(StringListOptionTypeConverter))]
        public override string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                if (mStringObjectMap.ContainsKey(value))
                {
                    mValue = value;
                    mObjectValue = mStringObjectMap[value];
                }
            }
        }

        [Browsable(false)]
        public ICollection ValidStrings
        {
            get { return mStringObjectMap.Keys; }
        }

        [Browsable(false)]
        public object ObjectValue
        {
            get { return mObjectValue; }
            set { Value = value.ToString(); }
        }

        #region Implementation of ISupportsObjectPersistance
        protected override IOption CreateNew()
        {
            Hashtable stringObjectMapCopy = (Hashtable)mStringObjectMap.Clone();

            return new StringListOption(stringObjectMapCopy);
        }

        public override object TableValue
        {
            get
            {
                return Value;
            }
        }

        /// <summary>
        /// This is used for two things.  One is to be able to create a 
        /// Table of non-default options, such as jobs and searches.
        /// The other is to be able to sort by columns.  A string sorts
        /// differently than an int. as in "1" < "27", however 1 < 27.  
        /// If we don't override this then we have to do string conversions
        /// when comparing to, since the base class is a StringOption.
        /// </summary>
        public override Type TableColumnType
        {
            get
            {
                return typeof(string);
            }
        }
#endregion

        public override string ToString()
        {
            return Value;
        }
    }

    internal class StringListOptionTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //We allow pick from a list
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //We don't allow writein values
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //if we are part of a collection we need to get our valid strings from the option descriptor
            if (context.Instance is OptionCollection)
            {
                ArrayList arrayList = new ArrayList();
                OptionCollectionPropertyDescriptor optionCollectionPropertyDescriptor = context.PropertyDescriptor as OptionCollectionPropertyDescriptor;
                StringListOption stringListOption = optionCollectionPropertyDescriptor.Option as StringListOption;
                arrayList.AddRange(stringListOption.ValidStrings);
                return new TypeConverter.StandardValuesCollection(arrayList.ToArray(typeof(string)) as ICollection);
            }
            else if (context.Instance is StringListOption)
            {
                ArrayList arrayList = new ArrayList();
                arrayList.AddRange(((StringListOption)context.Instance).ValidStrings);
                return new TypeConverter.StandardValuesCollection(arrayList.ToArray(typeof(string)) as ICollection);
            }
            return null;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(StringListOption))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is StringListOption)
            {
                StringListOption option = (StringListOption)value;
                return option.ObjectValue == null ? string.Empty : option.ObjectValue.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
