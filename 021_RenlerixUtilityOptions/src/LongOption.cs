/*
 * Holds a long option value together with minimum and maximum bounds that start at the full range
 * of long. BoundLongConverter, attached by attribute and returned by GetTypeConverter, reads these
 * bounds to validate grid input. CreateNew and CopyTo let the base class clone the option with its
 * bounds.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Renlerix.Utility.Options.Converters;

namespace Renlerix.Utility.Options {
	[Serializable()]
	[TypeConverter(typeof(BoundLongConverter))]
	public class LongOption : Option {
		protected long mValue;
		
		protected long maxValue = long.MaxValue;
		protected long minValue = long.MinValue;
		
		protected LongOption(SerializationInfo info, StreamingContext context) : base(info,context) {
			
		}
		
		public LongOption() {
			mValue = 0;
		}	

		public long GetMaxValue() {
			return maxValue;
		}

		public long GetMinValue() {
			return minValue;
		}

		/// <summary>
		/// If Convert.ToInt64 rejects the value, including one out of range for long, the exception
		/// is swallowed and the old bound stays.
		/// </summary>
		public override void SetMaxValue(Object val) {
			try {
				maxValue = Convert.ToInt64(val);
			} catch(Exception) {}
		}

		public override void SetMinValue(Object val) {
			try {
				minValue = Convert.ToInt64(val);
			} catch(Exception) {}
		}

		/// <summary>
		/// Bounds are not checked here; only BoundLongConverter enforces them. Text that
		/// Int64.Parse rejects keeps the current value.
		/// </summary>
		public override void SetValue(string val){	
			try {
				mValue = Int64.Parse(val);
			} catch(Exception) {
			}
		}

		/// <summary>
		/// A DefaultOption is compared through its ReturnOption; any other type throws
		/// ArgumentException.
		/// </summary>
		public override int CompareTo(Object o) {
			if (o is LongOption) {
				LongOption theTest = o as LongOption;
				return mValue.CompareTo(theTest.mValue);
			} else if (o is DefaultOption) {
				DefaultOption defOpt = o as DefaultOption;
				return CompareTo(defOpt.ReturnOption);
			} else {
				throw new ArgumentException("object is wrong type");
			}

       }
		
		public Int64 Value {
			get
			{
				return mValue;
			}
			set
			{
				mValue = value;
			}
		}

		public override string ToString() {
			return mValue.ToString();
		}

		public override Object OptionValue
		{
			get
			{
				return mValue;
			}
			// Accepts only a boxed Int64. An int such as 5, or null, is ignored without error.
			set
			{
				if(value == null) return;
				if(value.GetType() == typeof(System.Int64))
				{
					mValue = (Int64)value;
				}
			}
		}

		#region Cloneable Stuff
		/// <summary>
		/// Copies the bounds into the clone before the base class handles the rest.
		/// </summary>
		protected override void CopyTo(IOption theCopy) {
			if(theCopy is LongOption) {
				LongOption theOption = theCopy as LongOption;
				theOption.SetMaxValue(GetMaxValue());
				theOption.SetMinValue(GetMinValue());
			}
			base.CopyTo(theCopy);
		}	
		
		protected override IOption CreateNew() {
			return new LongOption();
		}
		#endregion

		public override TypeConverter GetTypeConverter() {
			return TypeDescriptor.GetConverter(this);
		}
	}
}
