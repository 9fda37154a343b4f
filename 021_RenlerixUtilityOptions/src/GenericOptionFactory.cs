/*
 * Each factory builds one kind of option from a DataRow, reading its DisplayName, Description and
 * OptionId columns. All three columns must exist, since the row indexer throws for an unknown
 * column name. OptionId must hold text that the Guid constructor can parse. The list-based
 * factories first build a hashtable mapping names to enum values and hand it to StringListOption,
 * so the option offers those names as its choices.
 */
using System;
using System.Data;
using System.Collections;

namespace Renlerix.Utility.Options
{
  [Serializable]
  public class BoolOptionFactory : IOptionFactory
  {
    /// <summary>
    /// Creates a BoolOption. The steps below are repeated by the following factories, which differ
    /// only in the option type they create.
    /// </summary>
    public Option GetOption(DataRow row)
    {
      BoolOption option = new BoolOption();
      // DBNull.ToString returns an empty string, so a database null gives the option an empty
      // name.
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      // An empty or malformed OptionId makes new Guid throw a FormatException, and no option is
      // returned.
      option.OptionId = new Guid(val);
      // Only name, description and identity are set. No option value is read from the row, so the
      // option keeps whatever value its constructor gave it.
      return option;
    }
  }

  [Serializable]
  public class LongOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      LongOption option = new LongOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class IntOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      IntOption option = new IntOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class DoubleOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      DoubleOption option = new DoubleOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class StringOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      StringOption option = new StringOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class DateTimeOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      DateTimeOption option = new DateTimeOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class RegionOfInterestOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      // Keys are the names offered to the user, and each maps to the RegionOfInterest member of
      // the same name.
      Hashtable states = new Hashtable();
      states["LowerThird"] = RegionOfInterest.LowerThird;
      states["UpperThird"] = RegionOfInterest.UpperThird;
      states["FullScreen"] = RegionOfInterest.FullScreen;

      StringListOption option = new StringListOption(states);
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  /// <summary>
  /// Builds a StringListOption whose choices are the names of the nested VideoStandard enumeration.
  /// </summary>
  public class VideoStandardOptionFactory : IOptionFactory
  {
    /// <summary>
    /// Only the member names become choices; Enum.Parse maps each name back to its member, for
    /// example "VS525_NTSC" to the member with value 525.
    /// </summary>
    enum VideoStandard
    {
        Unrecognized = - 1,
        NotSpecified = 0,
        VS1920x1080_60I = 160,
        VS1920x1080_59I = 159,
        VS1920x1080_50I = 150,
        VS1920x1080_30PSF = 230,
        VS1920x1080_29PSF = 229,
        VS1920x1080_25PSF = 225,
        VS1920x1080_24PSF = 224,
        VS1920x1080_23PSF = 223,
        VS1280x720_60P = 360,
        VS1280x720_59P = 359,
        VS1280x720_50P = 350,
        VS1280x720_24P = 324,
        VS1280x720_23P = 323,
        VS525_NTSC = 525,
        VS625_PAL = 625,
        VS720x486_24PSF = 524,
        VS720x486_23PSF = 523,
        VS720x576_24PSF = 624
    }

    public Option GetOption(DataRow row)
    {
      // A new hashtable is built on every call.
      Hashtable states = new Hashtable();
      // Enum.GetNames returns every declared name, so all members are offered, including
      // Unrecognized and NotSpecified.
      foreach (string name in Enum.GetNames(typeof(VideoStandard)))
      {
        states[name] = Enum.Parse(typeof(VideoStandard), name);
      }
      StringListOption option = new StringListOption(states);
      string name2 = row["DisplayName"].ToString();
      if (name2 != null)
      {
        option.Name = name2;
      }
      name2 = row["Description"].ToString();
      if (name2 != null)
      {
        option.Description = name2;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  /// <summary>
  /// Builds a StringListOption from the names of the nested ElementContent enumeration.
  /// </summary>
  public class FileContentOptionFactory : IOptionFactory
  {
    /// <summary>
    /// Most names here are aliases of the same four values; for example, Alpha, AlphaOnly and
    /// ContainsKey all equal Key.
    /// </summary>
    enum ElementContent
    {
        NoValue,
        Video,
        Key,
        VideoAndKey,
        VideoContent = Video, KeyContent = Key, VideoAndKeyContent = VideoAndKey,
        VideoOnly = Video, AlphaOnly = Key, VideoAndAlpha = VideoAndKey, Alpha = Key, Undefined = NoValue,
        ContainsVideo = Video, ContainsKey = Key, ContainsKeyAndVideo = VideoAndKey, Normal = Video, PREVIEW = Video
    }

    public Option GetOption(DataRow row)
    {
      Hashtable states = new Hashtable();
      // GetNames lists aliases as separate names, so the hashtable gets one key per name and
      // several keys share one value. For example, Enum.Parse on "PREVIEW" gives the same value as
      // on "Video".
      foreach (string name in Enum.GetNames(typeof(ElementContent)))
      {
        states[name] = Enum.Parse(typeof(ElementContent), name);
      }
      StringListOption option = new StringListOption(states);
      string name2 = row["DisplayName"].ToString();
      if (name2 != null)
      {
        option.Name = name2;
      }
      name2 = row["Description"].ToString();
      if (name2 != null)
      {
        option.Description = name2;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class GuidOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      GuidOption option = new GuidOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  [Serializable]
  public class JobTypeOptionFactory : IOptionFactory
  {
    public Option GetOption(DataRow row)
    {
      JobTypeOption option = new JobTypeOption();
      string name = row["DisplayName"].ToString();
      if (name != null)
      {
        option.Name = name;
      }
      name = row["Description"].ToString();
      if (name != null)
      {
        option.Description = name;
      }
      string val = row["OptionId"].ToString();
      option.OptionId = new Guid(val);
      return option;
    }
  }

  /// <summary>
  /// A list of values, such as the group IDs of an ingest job.
  /// </summary>
  [Serializable]
  public class ArrayListOptionFactory : IOptionFactory
  {
    /// <summary>
    /// Sets the same three fields as the other factories using direct assignments. The column and
    /// Guid requirements are unchanged.
    /// </summary>
    public Option GetOption(DataRow row)
    {
      ArrayListOption option = new ArrayListOption();
      option.Name = row["DisplayName"].ToString();
      option.Description = row["Description"].ToString();
      option.OptionId = new Guid(row["OptionId"].ToString());
      return option;
    }
  }
}
