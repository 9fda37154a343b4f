using System.IO;

namespace Renlerix.Isq.Utilities.Extensions._System._IO
{
    /// <summary>
    /// Extension methods for FileInfo; the class name follows the pattern of extending the System
    /// type it is named after.
    /// </summary>
    public static class _FileInfo
    {
        /// <summary>
        /// Creates the directory the file is in when it doesn't exist yet.
        /// </summary>
        /// <param name="source">The file whose directory must exist.</param>
        public static void VerifyDirectory(this FileInfo source)
        {
            if (!source.Directory.Exists)
                source.Directory.Create();
        }
    }
}
