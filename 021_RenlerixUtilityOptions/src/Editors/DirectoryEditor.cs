using System.Windows.Forms.Design;

namespace Renlerix.Utility.Options.Editors
{
    /// <summary>
    /// Picks a folder for a DirectoryOption in a property grid.
    /// </summary>
    public class DirectoryEditor : FolderNameEditor
    {
    }
}
