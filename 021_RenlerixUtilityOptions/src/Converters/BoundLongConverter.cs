/*
 * Converts typed text into a long for a LongOption edited through an option property grid, and
 * rejects text that won't parse or falls outside that option's own minimum and maximum.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Renlerix.Utility.Options.Converters {

	public class BoundLongConverter : TypeConverter {





		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string);
		}





		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			// The context must carry an OptionCollectionPropertyDescriptor that wraps a
			// LongOption, or these casts throw before the try block.
			OptionCollectionPropertyDescriptor pd = (OptionCollectionPropertyDescriptor)context.PropertyDescriptor;
			LongOption option = (LongOption)pd.Option;
			long maxValue = option.GetMaxValue();
			long minValue = option.GetMinValue();

			try {
				long i = long.Parse(value.ToString());

				if (i < minValue || i > maxValue) {
					throw new FormatException();
				}
				return i;

			} catch (Exception) {
				// Both parse failures and the range check end up here, so the user always sees the
				// message that names the bounds.
				throw new FormatException("Please supply an integer value between " + minValue + " and " + maxValue + ".");
			}
		}
	}
}
