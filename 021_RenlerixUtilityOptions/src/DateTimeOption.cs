/*
 * Wraps a DateTime as an Option value that can be filled from a string, a boxed DateTime or the
 * typed Value property, and ordered against other date options or against whatever option a
 * DefaultOption returns.
 */
using System;

namespace Renlerix.Utility.Options
{
	/// <summary>
	/// DateTimeOption
	/// </summary>
	[Serializable]
	public class DateTimeOption : Option
	{
		protected DateTime mValue;

		protected DateTimeOption( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		#region Constructors and Destructor

		/// <summary>
		/// ctor()
		/// </summary>
		public DateTimeOption() : base()
		{
		}

		#endregion Constructors and Destructor

		#region IEditableObject interface implementation
		/// <summary>
		/// SetValue()
		/// </summary>
		public override void SetValue(string s)
		{
			try
			{
				mValue = Convert.ToDateTime( s );
			}
			catch ( FormatException fe )
			{
				// A string that cannot be parsed only logs the stack trace, so mValue keeps its
				// previous value and the caller sees no error.
				Console.WriteLine( fe.StackTrace );
			}
		}

		public DateTime Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		/// <summary>
		/// CompareTo()
		/// </summary>
		public override int CompareTo(object o)
		{
			//  type specific
			if( o is DateTimeOption )
			{
				DateTimeOption p = o as DateTimeOption;
				return mValue.CompareTo(p.mValue);
			}

			//  type specific
			if( o is DefaultOption )
			{
				DefaultOption p = o as DefaultOption;
				// Recurses into the option the DefaultOption returns; a null or other-typed
				// argument ends in the ArgumentException below.
				return this.CompareTo(p.ReturnOption);
			}

			//  error
			throw new ArgumentException("object is wrong type");
		}
		#endregion IEditableObject interface implementation

		#region OptionValue implementation
		public override object OptionValue
		{
			get
			{
				return mValue;
			}
			set
			{
				if( value == null )
					return;

				// The type must match exactly, so anything other than a boxed DateTime is silently
				// ignored, as null is.
				if( value.GetType() == typeof(DateTime) )
				{
					this.mValue = (DateTime) value;
				}
			}
		}

		#endregion OptionValue implementation

		protected override IOption CreateNew()
		{
			return new DateTimeOption();
		}

		public override string ToString()
		{
			return this.mValue.ToString();
		}
	}
}
