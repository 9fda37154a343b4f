/*
 * Moves a rectangle so it is centred over another while keeping its own size.
 */
using System.Drawing;

namespace Renlerix.Isq.Utilities.Extensions._System._Drawing
{
    public static class _Rectangle
    {
        public static Rectangle CenterOver(this Rectangle source, Rectangle target)
        {
            // Halving uses integer division: a 10-wide source over a 15-wide target at X 0 lands
            // at X 2.
            return new Rectangle(0, 0, source.Width, source.Height)
            {
                X = target.X + (int)((target.Width - source.Width) / 2),
                Y = target.Y + (int)((target.Height - source.Height) / 2)
            };
        }
    }
}
