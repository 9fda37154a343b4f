using System.Drawing;

namespace Renlerix.Isq.Plugin.LyricOutput.Properties
{
    /// <summary>
    /// The plugin's icons and images: blank placeholders of the sizes the menus and pages use.
    /// </summary>
    internal static class Resources
    {
        internal static Icon LyricMiniIcon { get { return Icon.FromHandle(Blank(16, 16).GetHicon()); } }

        internal static Icon swatch { get { return Icon.FromHandle(Blank(16, 16).GetHicon()); } }

        internal static Bitmap ConfigurationIcon_General { get { return Blank(32, 32); } }

        internal static Bitmap ConfigurationIcon_CrashRecovery { get { return Blank(32, 32); } }

        internal static Bitmap ConfigurationIcon_Macro { get { return Blank(32, 32); } }

        internal static Bitmap ConfigurationIcon_Lyric { get { return Blank(32, 32); } }

        private static Bitmap Blank(int width, int height)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(SystemColors.Control);
            }
            return image;
        }
    }
}
