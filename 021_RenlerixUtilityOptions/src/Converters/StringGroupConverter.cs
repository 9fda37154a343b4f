using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Collections.Generic;
using Renlerix.Utility.ListBoxEx;

namespace Renlerix.Utility.Options.Converters
{
	/// <summary>
  /// <para>Provides a type converter to convert <see cref="T:System.String"/> objects to
  /// and from other representations.</para>
	/// </summary>
  class StringGroupConverter : StringConverter
  {
    /// <summary>
    /// <para>Converts the given object to another type. The most common types to convert
    /// are to and from a string object.</para>
    /// </summary>
    /// <param name="context"><para>An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</para></param>
    /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
    /// <param name="value">The object to convert.</param>
    /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,  object value)
    {
      // Null and empty input both give an empty list rather than one blank item.
      string strval = (value == null ? String.Empty : value.ToString());
      if (strval == string.Empty)
      {
        return new List<SelectableListItem>();
      }
      char delim = Convert.ToChar(Delimiter);
      // Each part is kept as is, so "a, b" gives items "a" and " b", and ",," gives three empty
      // items.
      string[] strs = strval.Split(delim);
      List<SelectableListItem> selectList = new List<SelectableListItem>();

      foreach (string str in strs)
      {
        // Every item parsed from text starts selected.
        selectList.Add(new SelectableListItem(str,str,true));
      }

      return selectList;
    }

    /// <summary>
    /// <para>The SelectableListItemConverter mainly handles converting from a list to string, as the string item is always a 
    /// single item.</para>
    /// </summary>
    /// <param name="context"><para>An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</para></param>
    /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
    /// <param name="value">The object to convert.</param>
    /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
    /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
    public override object ConvertTo(ITypeDescriptorContext context,
      System.Globalization.CultureInfo culture, object value, Type destinationType)
    {

      // A value that is not a list of items converts to an empty string whatever the destination
      // type.
      List<SelectableListItem> list = (value as List<SelectableListItem>) ?? new List<SelectableListItem>();

      // Only the first selected item's name is returned, so a round trip of "a,b" gives back "a".
      foreach (SelectableListItem item in list)
      {
        if (item.Selected)
        {
          return item.ShowName;
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// One character only; Convert.ToChar throws if this string is longer.
    /// </summary>
    public static readonly string Delimiter = ",";
  }
}
