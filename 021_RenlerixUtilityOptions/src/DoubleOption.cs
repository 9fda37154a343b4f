/*
 * Holds a double option value together with minimum and maximum bounds that start at the full
 * range of double. GetTypeConverter returns the BoundDoubleConverter attached by attribute.
 * CreateNew and CopyTo let the base class clone the option with its bounds.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Renlerix.Utility.Options.Converters;

namespace Renlerix.Utility.Options {
	[Serializable()]
	[TypeConverter(typeof(BoundDoubleConverter))]
	public class DoubleOption : Option {
		
		protected double mValue;
		protected double maxValue = Double.MaxValue;
		protected double minValue = Double.MinValue;

		protected DoubleOption(SerializationInfo info, StreamingContext context) : base(info,context) {
		}
		
		public DoubleOption() {
			mValue = 0.0;
		}	
		public double GetMaxValue() {
			return maxValue;
		}

		public double GetMinValue() {
			return minValue;
		}

		public override void SetMaxValue(Object val) {
			try {
				maxValue = Convert.ToDouble(val);
			} catch(Exception) {}
		}

		public override void SetMinValue(Object val) {
			try {
				minValue = Convert.ToDouble(val);
			} catch(Exception) {}
		}

		/// <summary>
		/// Double.Parse uses the current culture. Text it rejects leaves mValue unchanged and
		/// raises no error, and the bounds are not applied here.
		/// </summary>
		public override void SetValue(string val)
		{
			
			try{
				mValue = Double.Parse(val);
	
			}
			catch(Exception)
			{
			}
		}

       /// <summary>
       /// A DefaultOption is unwrapped to its ReturnOption and compared again. Any other type, null
       /// included, throws ArgumentException.
       /// </summary>
       public override int CompareTo(Object o) {
		   if (o is DoubleOption) {
			   DoubleOption theTest = o as DoubleOption;
			   return mValue.CompareTo(theTest.mValue);
		   } else if (o is DefaultOption) {
			   DefaultOption defOpt = o as DefaultOption;
			   return CompareTo(defOpt.ReturnOption);
		   } else {
			   throw new ArgumentException("object is wrong type");
		   }
			
			

       }
		
		public Double Value {
			get {
				return mValue;
			}
			set {
				mValue = value;
			}
		}

		public override Object OptionValue
		{
			get
			{
				return mValue;
			}

			// Only a boxed Double is accepted. Null or any other boxed type is ignored without
			// error; for example, assigning the int 5 leaves the value unchanged.
			set
			{
				if(value == null) return;
				if(value.GetType() == typeof(System.Double))
				{
					mValue = (Double)value;
				}
			}
		}
		
		#region Cloneable Stuff
		protected override IOption CreateNew() {
			return new DoubleOption();
		}
		/// <summary>
		/// Copies the bounds into the clone and then defers to the base class for the rest.
		/// </summary>
		protected override void CopyTo(IOption theCopy) {
			if(theCopy is DoubleOption) {
				DoubleOption theOption = theCopy as DoubleOption;
				theOption.SetMaxValue(GetMaxValue());
				theOption.SetMinValue(GetMinValue());
			}
			base.CopyTo(theCopy);
		}	
		#endregion

		public override TypeConverter GetTypeConverter() {
			return TypeDescriptor.GetConverter(this);
		}

		public override string ToString() {
			return mValue.ToString();
		}
	}
}
