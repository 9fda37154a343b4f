/*
 * Wraps a Guid as an Option value with the same setters, ordering and instance creation as
 * DateTimeOption, comparing against GuidOption values or against the option a DefaultOption
 * returns.
 */
using System;

namespace Renlerix.Utility.Options
{
	/// <summary>
	/// GuidOption
	/// </summary>
	[Serializable]
	public class GuidOption : Option
	{
		protected Guid mValue;

		protected GuidOption( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#region Constructors and Destructor

		/// <summary>
		/// ctor()
		/// </summary>
		public GuidOption() : base()
		{
		}

		#endregion Constructors and Destructor

		#region IEditableObject interface implementation

		public Guid Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		/// <summary>
		/// SetValue()
		/// </summary>
		public override void SetValue(string val)
		{
			// Unlike the date option, parse errors are not caught: a malformed or null string
			// throws and leaves mValue unchanged.
			this.mValue = new Guid(val);
		}

		/// <summary>
		/// CompareTo()
		/// </summary>
		public override int CompareTo(object o)
		{
			//  type specific
			if( o is GuidOption )
			{
				GuidOption p = o as GuidOption;
				return mValue.CompareTo(p.mValue);
			}

			//  type specific
			if( o is DefaultOption )
			{
				DefaultOption p = o as DefaultOption;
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

				// Only a boxed Guid is accepted; a Guid held as a string, or any other type, is
				// ignored without error.
				if( value.GetType() == typeof(Guid) )
				{
					this.mValue = (Guid) value;
				}
			}
		}

		#endregion OptionValue implementation

		/// <summary>
		/// The new instance holds Guid.Empty until a value is set.
		/// </summary>
		protected override IOption CreateNew()
		{
			return new GuidOption();
		}
		public override string ToString()
		{
			return mValue.ToString();
		}
	}
}
