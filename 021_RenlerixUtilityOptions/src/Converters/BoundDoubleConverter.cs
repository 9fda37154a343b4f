using System;
using System.ComponentModel;
using System.Globalization;

namespace Renlerix.Utility.Options.Converters {

	/// <summary>
	/// Accepts only strings typed into a property grid and range-checks them against the limits of
	/// the DoubleOption being edited.
	/// </summary>
	public class BoundDoubleConverter : TypeConverter {

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			OptionCollectionPropertyDescriptor pd = (OptionCollectionPropertyDescriptor)context.PropertyDescriptor;
			DoubleOption option = (DoubleOption)pd.Option;
			double maxValue = option.GetMaxValue();
			double minValue = option.GetMinValue();

			try {
				double d = double.Parse(value.ToString(), culture);
				if (d < minValue || d > maxValue) {
					throw new FormatException();
				}
				return d;

			} catch (Exception) {
				throw new FormatException("Please supply a number between " + minValue + " and " + maxValue + ".");
			}
		}
	}
}
