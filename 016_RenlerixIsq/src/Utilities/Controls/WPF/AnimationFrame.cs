/*
 * Immutable pairing of a WPF bitmap with a delay value, set once in the constructor and exposed
 * only through read-only properties.
 */
using System.Windows.Media.Imaging;

namespace Renlerix.Isq.Utilities.Controls.WPF
{
    public class AnimationFrame
    {
        #region  Declarations

        private BitmapImage mImage;
        private int mDelay;

        #endregion

        #region  Properties

        public BitmapImage Image
        {
            get { return mImage; }
        }

        public int Delay
        {
            get { return mDelay; }
        }

        #endregion

        #region  Constructors

        public AnimationFrame(BitmapImage image, int delay)
        {
            mImage = image;
            // Neither argument is checked, so a null image or a negative delay is stored as given.
            mDelay = delay;
        } 

        #endregion
    }
}
