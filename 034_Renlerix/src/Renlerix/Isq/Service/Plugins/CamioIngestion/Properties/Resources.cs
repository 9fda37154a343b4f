using System.Drawing;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Properties
{
    /// <summary>
    /// The plugin's images: blank placeholders of the sizes the menus and the dialog use.
    /// </summary>
    internal static class Resources
    {
        internal static Icon CamioMiniIcon { get { return new Icon(SystemIcons.Application, 16, 16); } }

        internal static Image ConfigurationIcon_General { get { return Blank(16, 16); } }

        internal static Image ConfigurationIcon_BmmlFileIngest { get { return Blank(16, 16); } }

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
