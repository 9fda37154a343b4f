using System;
using System.ComponentModel;

namespace Renlerix.Utility.Options.Converters
{
  /// <summary>
  /// Type converter to convert an int value to a string. By default IntConverter
  /// converts to "Default" string if  the default value is used. This type converter
  /// always shows the actual value
  /// </summary>
  public class BoundIntConverter : TypeConverter
  {
    #region TypeConverter members

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return sourceType == typeof(string);
    }

    public override object ConvertFrom(ITypeDescriptorContext context,  System.Globalization.CultureInfo culture, object value)
    {
      // Works only in a grid whose descriptor wraps an IntOption; otherwise the cast throws before
      // the try.
      OptionCollectionPropertyDescriptor property = (OptionCollectionPropertyDescriptor) context.PropertyDescriptor;
      IntOption intOption = (IntOption) property.Option;
      int maxVal = intOption.GetMaxValue();
      int minVal = intOption.GetMinValue();
      try
      {
        // Bounds are inclusive: with 0 and 10, both 0 and 10 are accepted and 11 is rejected.
        int r = int.Parse(value.ToString());
        if ((r < minVal))
        {
          throw new FormatException();
        }
        else if(r > maxVal)
        {
          throw new FormatException();
        }
        return r;
      }
      catch (Exception)
      {
        // Every failure, parse errors and nulls included, becomes one message that shows the
        // allowed range.
        throw new FormatException("Please supply an integer value between " + minVal + " and " + maxVal + ".");
      }
    }
    #endregion
  }
}
