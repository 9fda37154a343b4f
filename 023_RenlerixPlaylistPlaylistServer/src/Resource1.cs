using System.IO;

namespace Renlerix.Playlist.PlaylistServer
{
    /// <summary>
    /// The texts shipped inside the assembly.
    /// </summary>
    internal static class Resource1
    {
        /// <summary>
        /// The playlist viewer's default options (DefaultViewOptions.xml).
        /// </summary>
        internal static string DefaultViewOptions
        {
            get
            {
                using (Stream stream = typeof(Resource1).Assembly.GetManifestResourceStream("Renlerix.Playlist.PlaylistServer.DefaultViewOptions.xml"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
