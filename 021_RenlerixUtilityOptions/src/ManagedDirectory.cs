/*
 * Maps a directory ID string to a local directory path through ManagedObjectRepository, using the
 * list named "ManagedDirectories". AddManagedDirectory registers an entry and GetManagedDirectory
 * looks one up. The lookup returns an empty string for a null ID or for an ID with no matching
 * ManagedDirectory. Each entry exposes its ID as MOID and its path as MOName.
 */
using Renlerix;

namespace Renlerix.Utility.Options
{
  /// <summary>
  /// A local utility class which maps a GUID indicating a directory to the local directory path.
  /// This local class is maintained by the ManagedObjectRepository.
  /// </summary>
  public class ManagedDirectory : IManagedObject
  {
    public const string ManagedDirectoryListName = "ManagedDirectories";
    
    string mDirectoryID;
    string mValue;

    public static string GetManagedDirectory(string theDirectoryID)
    {
      if (theDirectoryID == null)
      {
        return string.Empty;
      }

      ManagedDirectory dir = ManagedObjectRepository.Instance.GetManagedObjectByID
        (ManagedDirectoryListName, theDirectoryID) as ManagedDirectory;
      if (dir == null)
      {
        return string.Empty;
      }

      // The path is held in MOName, so the lookup result is the stored directory value, not a
      // display name.
      return dir.MOName;
    }
    public static void AddManagedDirectory(string theDirectoryID, string theDirectoryValue)
    {
      ManagedObjectRepository.Instance.AddManagedObject(ManagedDirectoryListName,
        new ManagedDirectory(theDirectoryID, theDirectoryValue));
    }

    public ManagedDirectory(string theDirectoryID, string theDirectoryValue)
    {
      mDirectoryID = theDirectoryID;
      mValue = theDirectoryValue;
    }

    #region IManagedObject Members

    public void ShuttingDown()
    {
    }

    public object ManagedObject
    {
      get { return this; }
    }

    public string MOName
    {
      get { return mValue; }  
    }

    public bool Create()
    {
      return true;
    }

    public string MOID
    {
      get { return mDirectoryID;  }
    }

    public bool Local
    {
      get { return true; }
    }

    #endregion
  }
}
