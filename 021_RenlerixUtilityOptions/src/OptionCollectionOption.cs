/*
 * Holds a whole OptionCollection as one option and caches a multi-line summary of it for display.
 * Each line is "Name: value" for an option included in the Summary table, with the value taken
 * from its TableValue. For example, options A with value 1 and B with value x give "A: 1\nB: x".
 * The cache is rebuilt whenever the collection is assigned through Value or OptionValue.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Renlerix.Utility.Options
{
  ///Option for containing collections in the optioncollection.
  [Serializable]
  public class OptionCollectionOption : Option, ISerializable
  {
    #region Serialization
    protected OptionCollectionOption(SerializationInfo info, StreamingContext context)
      :
      base(info, context)
      {
        mValue = info.GetValue("Options", typeof(OptionCollection)) as OptionCollection;
      }

    /// <summary>
    /// Because the class lists ISerializable again, the serializer calls this hiding method rather
    /// than the base one. It adds the collection under "Options" after the base data.
    /// </summary>
    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("Options", (object)mValue);
    }
    #endregion

    public OptionCollectionOption()
      : base()
    {
      DefaultWidth = 75;
      ColumnData.SetColumnTableInfo(OptionTableType.Summary, true, false);
    }
    /// <summary>
    /// Every instance compares equal to any object, so sorting gives these options no order of
    /// their own.
    /// </summary>
    public override int CompareTo(object o)
    {
      return 0;
    }

    public override void SetValue(string val)
    {
    }
    OptionCollection mValue;
    public OptionCollection Value
    {
      get { return mValue; }
      set 
      { 
        mValue = value;
        // The option copies the collection's name option into both Name and Description, but only
        // while it has no name yet.
        if (mValue[KnownOptions.NameGuid] != null && Name == null)
        {
          Name = mValue[KnownOptions.NameGuid].OptionValue as string;
          Description = mValue[KnownOptions.NameGuid].OptionValue as string;
        }
        GetString();
      }
    }
    string mString;
    private void GetString()
    {
      mString = null;
      foreach (IOption option in mValue)
      {
        if (option.ColumnData.GetColumnIncluded(OptionTableType.Summary))
        {
          if (mString != null)
          {
            mString += "\n";
          }
          mString += option.Name + ": " + option.TableValue.ToString();
        }
      }
    }

    public override string ToString()
    {
      if (mString == null && mValue != null)
      {
        GetString();
      }
      return mString;
    }

    //Note: The option value and table value are two seperate things.
    public override object OptionValue
    {
      get
      {
        return mValue;
      }
      set
      {
        if (value.GetType() == typeof(OptionCollection))
        {
          mValue = (OptionCollection)value;
          GetString();
        }
      }
    }
    protected override IOption CreateNew()
    {
      return new OptionCollectionOption();
    }
    //Specialize in a derived class.
    public override object TableValue
    {
      get
      {
        return mValue;
      }
    }

    public override int DefaultHeight
    {
      get
      {
        return base.DefaultHeight;
      }
      set
      {
        base.DefaultHeight = value;
      }
    }
  }
}
