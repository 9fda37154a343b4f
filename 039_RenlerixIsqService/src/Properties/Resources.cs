/*
 * Each image property builds a new bitmap through Blank on every read, so two reads never share an
 * image and the caller owns each one.
 */
using System.Drawing;

namespace Renlerix.Isq.Service.Properties
{
    /// <summary>
    /// The service's images: blank placeholders of the sizes the forms use.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap ServiceBG { get { return Blank(550, 311); } }

        internal static Bitmap SplashScreen2008 { get { return Blank(500, 351); } }

        internal static Bitmap application { get { return Blank(16, 16); } }

        internal static Bitmap _32x32Logging { get { return Blank(32, 32); } }

        internal static Bitmap tv { get { return Blank(16, 16); } }

        internal static Bitmap plug { get { return Blank(16, 16); } }

        private static Bitmap Blank(int width, int height)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                // A new bitmap starts fully transparent, so it is filled with the control colour
                // to match a default form background.
                graphics.Clear(SystemColors.Control);
            }
            return image;
        }
    }
}
