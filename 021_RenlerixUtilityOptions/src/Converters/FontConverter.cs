/*
 * Offers the names of the installed font families as a fixed drop-down list. The static
 * constructor reads FontFamily.Families once per process, so fonts installed later do not appear.
 * GetStandardValuesExclusive returns true, which restricts the property to these names.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Renlerix.Utility.Options.Converters
{
  public class FontConverter : TypeConverter
  {
    private static List<string> standardValues;

    static FontConverter()
    {
      standardValues = new List<string>();
      foreach(System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
      {
        standardValues.Add(family.Name);
      }
    }

    #region TypeConverter Members

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new TypeConverter.StandardValuesCollection(standardValues);
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    #endregion
  }
}
