using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Renlerix.Utility.Options
{
    [Serializable()]
    [TypeConverter(typeof(Converters.BoundIntConverter))]
    public class IntOption : Option
    {
        protected int mValue;

        protected int maxValue = Int32.MaxValue;
        protected int minValue = Int32.MinValue;

        #region Standard Serialization

#if (PocketPC)
#else
        protected IntOption(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            
        }
#endif

        #endregion

        public IntOption(Guid id, string name, string description)
            : base(id, name, description)
        { 
        }

        public IntOption()
        { 
        }

        #region Max and Min Methods

        public int GetMaxValue()
        {
            return maxValue;
        }

        public int GetMinValue()
        {
            return minValue;
        }

        public override void SetMaxValue(object val)
        {
            try
            {
                maxValue = Convert.ToInt32( val );
            }
            catch (Exception)
            {
            }
        }

        public override void SetMinValue(object val)
        {
            try
            {
                minValue = Convert.ToInt32( val );
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public override void SetValue(string val)
        {
            try
            {
                mValue = int.Parse(val);
            }
            catch (Exception)
            {
            }
        }

        public override int CompareTo(object o)
        {
            if (o is IntOption)
            {
                IntOption intOpt = (IntOption)o;
                return (this.mValue.CompareTo(intOpt.mValue));
            }
            else if (o is DefaultOption)
            {
                DefaultOption defOpt = (DefaultOption)o;
                return this.CompareTo(defOpt.ReturnOption);
            }
            else
                throw new ArgumentException("object is wrong type");
        }


        #region Value

        public int Value
        {
            get { return mValue; }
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
                if (value == null) return;

                //If it is an int, set it directly
                if (value.GetType() == typeof(int))
                    mValue = (int)value;
                //otherwise try to convert it
                else
                {
                    try
                    {
                        SetValue(value.ToString());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
#endregion

        protected override IOption CreateNew()
        {
            return new IntOption();
        }

        protected override void CopyTo(IOption theCopy)
        {
            //Am I an IntOption
            if (theCopy is IntOption)
            {
                IntOption theIntOptionCopy = (IntOption)theCopy;
                theIntOptionCopy.SetMaxValue(this.GetMaxValue());
                theIntOptionCopy.SetMinValue(this.GetMinValue());
            }

            base.CopyTo(theCopy);
        }

        public override System.ComponentModel.TypeConverter  GetTypeConverter()
        {
            return TypeDescriptor.GetConverter(this);
        }

        public override string ToString()
        {
            return mValue.ToString();
        }
    }
}
