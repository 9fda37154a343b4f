/*
 * Converts between a timecode string and a frame count by routing both directions through a
 * TimeCode object.
 */
using System;
using System.ComponentModel;
using System.Globalization;


using Renlerix.Logging;

namespace Renlerix.Utility.Options.Converters
{
  class TimeCodeConverter : TypeConverter
  {
    private ILogger logger;

    public TimeCodeConverter()
    {
      logger = DefaultLoggingFactory.GetLogger("Renlerix.Utility.Options.Converters", "TimeCodeConverter");
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context,sourceType);
    }

    /// <summary>
    /// A value that is not a string is never applied, so the result is the frame count of a new,
    /// default TimeCode.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value)
    {
      TimeCode aCode = new TimeCode();
      if(value is string)
      {
        aCode.TimeCodeString = value as string;
      }
      return aCode.Frames;
    }

    public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value, Type destinationType)
    {
      if(destinationType == typeof(string))
      {
        // Only long values are turned into text, and Convert.ToInt32 throws an OverflowException
        // for counts beyond the int range. Other types go to the base converter.
        if(value is long)
        {
          TimeCode aCode = new TimeCode();
          aCode.Frames = Convert.ToInt32(((long)value));
          return aCode.TimeCodeString;
        }
      }
      return base.ConvertTo(context,culture,value,destinationType);
    }
  }
}
