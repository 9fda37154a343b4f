/*
 * Stores a byte array, typically image data, as an option value and shows it in a property grid.
 * The serialization constructor and GetObjectData exchange the array under the "Blob" key, so
 * those two names must stay identical. ByteArrayEditor lets the user pick an image file,
 * re-encodes it as BMP bytes and draws those bytes as a thumbnail. ByteArrayOptionConverter makes
 * the grid show the option's name instead of the array. In data tables the option becomes a byte[]
 * column whose cell receives a copy of the array, or DBNull when there is none.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Drawing.Imaging;


namespace Renlerix.Utility.Options
{
  ///Option for containing bytearrays in the OptionCollections.
  [Serializable]
  [Editor(typeof(ByteArrayEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [TypeConverter(typeof(ByteArrayOptionConverter))]
  public class ByteArrayOption : Option
  {
    #region Serialization
    protected ByteArrayOption(SerializationInfo info, StreamingContext context)
      :
      base(info, context)
    {
      // A null array written by GetObjectData comes back as null here, leaving the option empty.
      mValue = info.GetValue("Blob", typeof(byte[])) as byte[];
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("Blob", (object)mValue);
    }
    #endregion

    protected byte[] mValue;

    public ByteArrayOption() : base()
    {
      mValue = null;
      SetColumnTableInfo(OptionTableType.Summary, true, false);
    }

    public override void SetValue(string val)
    {
    }

    public byte[] Value
    {
      get { return mValue; }
      set { mValue = value; }
    }
    
    /// <summary>
    /// Null sorts before any array, and two nulls are equal. A DefaultOption is unwrapped to its
    /// ReturnOption and compared again, and any other type throws ArgumentException. Example: {1,2}
    /// against {1,3} first differs at index 1 and returns 2.CompareTo(3), a negative number. {1,2}
    /// against {1,2,0} matches on both shared bytes, so it falls through to the lengths and also
    /// returns 2.CompareTo(3).
    /// </summary>
    public override int CompareTo(object o)
    {
      if (o is ByteArrayOption)
      {
        ByteArrayOption theOption = o as ByteArrayOption;
        if (mValue == null && theOption.mValue == null)
        {
          return 0;
        }
        if (mValue == null && theOption.mValue != null)
        {
          return -1;
        }
        if (mValue != null && theOption.mValue == null)
        {
          return 1;
        }

        // Arrays are compared byte by byte, and then by length when one is a prefix of the other.
        if (mValue.Equals(theOption.mValue))
        {
          return 0;
        }
        else
        {
          int count = Math.Min(mValue.Length, theOption.mValue.Length);
          for (int i = 0; i < count; i++)
          {
            if (mValue[i] != theOption.mValue[i])
            {
              return mValue[i].CompareTo(theOption.mValue[i]);
            }
          }
          return mValue.Length.CompareTo(theOption.mValue.Length);
        }
      }
      else if (o is DefaultOption)
      {
        DefaultOption theOption = o as DefaultOption;
        return CompareTo(theOption.ReturnOption);
      }
      else
      {
        throw new ArgumentException("object is wrong type");
      }
    }

    public override string ToString()
    {
      // An empty option gives an empty string; otherwise the array's own ToString is used, which
      // yields the type name rather than the bytes.
      return mValue == null ? string.Empty : mValue.ToString();
    }

    [Browsable(false)]
    public override void SetValue(object val)
    {
      Value = (byte[])val;
    }

    [Browsable(false)]
    public override object GetSpecializedEditor()
    {
      return new ByteArrayEditor();
    }

    [Browsable(false)]
    public override TypeConverter GetTypeConverter()
    {
      return TypeDescriptor.GetConverter(this);
    }

    /// <summary>
    /// Assigning null clears the value. A value of any type other than byte[] is ignored, and the
    /// current array is kept.
    /// </summary>
    public override object OptionValue
    {
      get
      {
        return mValue;
      }
      set
      {
        if (value == null)
        {
          mValue = null;
        }
        else if (value.GetType() == typeof(byte[]))
        {
          mValue = (byte[])value;
        }
      }
    }

    protected override IOption CreateNew()
    {
      return new ByteArrayOption();
    }

    public override Type TableColumnType
    {
      get
      {
        return typeof(byte[]);
      }
    }

    public override object TableValue
    {
      get 
      {
        // Cloning gives the table row its own copy of the bytes, so later changes to the row's
        // array do not reach this option. A null array is written as DBNull so the column reads as
        // empty.
        return mValue == null ? DBNull.Value : (object)mValue.Clone();
      }
    }
  }

  /// <summary>
  /// An editor which handles the reading and display of bitmap blobs for the image option.
  /// </summary>
  public class ByteArrayEditor : UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }
    /// <summary>
    /// The chosen file is loaded as a Bitmap and saved again in BMP format, so any format Bitmap
    /// can read ends up stored as BMP bytes. Cancelling the dialog falls back to the base editor,
    /// which returns the value unchanged.
    /// </summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService editorService = provider.GetService(
        typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
      OpenFileDialog filedlg = new OpenFileDialog();
      filedlg.InitialDirectory = @"c:\";
      if (filedlg.ShowDialog() == DialogResult.OK)
      {
        Bitmap bitmap = new Bitmap(filedlg.FileName);
        MemoryStream output = new MemoryStream();
        bitmap.Save(output, ImageFormat.Bmp);
        bitmap.Dispose();
        // ToArray returns only the written bytes, so the array holds just the bitmap.
        return output.ToArray();
      }
      return base.EditValue(context, provider, value);
    }
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      return true;
    }
    /// <summary>
    /// Decodes the stored bytes as a bitmap and scales it into the grid's preview rectangle. A
    /// value that is not a byte array leaves the cell unpainted.
    /// </summary>
    public override void PaintValue(PaintValueEventArgs pe)
    {
      byte[] rawData = pe.Value as byte[];
      if (rawData == null)
      {
        return;
      }
      MemoryStream data = new MemoryStream(rawData);
      Bitmap bitmap = new Bitmap(data);
      pe.Graphics.DrawImage(bitmap, pe.Bounds);
      bitmap.Dispose();
    }
  }

  public class ByteArrayOptionConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }
    /// <summary>
    /// For array values, the grid text becomes the name of the option behind the property, read
    /// through OptionCollectionPropertyDescriptor, so raw bytes are never shown as text.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if ((destinationType == typeof(string)) && (value is Array))
      {
        OptionCollectionPropertyDescriptor prop = context.PropertyDescriptor as OptionCollectionPropertyDescriptor;
        IOption option = prop.Option ;
        return option.Name;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
