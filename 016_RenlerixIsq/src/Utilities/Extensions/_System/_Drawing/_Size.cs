using System.Drawing;

namespace Renlerix.Isq.Utilities.Extensions._System._Drawing
{
    public static class _Size
    {
        /// <summary>
        /// Constrains the referenced <see cref="Size"/> object to the specified <paramref name="target"/> <see cref="Size"/>; maintaining its aspect ratio.
        /// </summary>
        /// <param name="source">The <see cref="Size"/> object to be constrained.</param>
        /// <param name="target">The target <see cref="Size"/> to constrain the given <paramref name="source"/> <see cref="Size"/> object to.</param>
        /// <returns>The constrained <see cref="Size"/> object; if the given <paramref name="source"/> <see cref="Size"/> is less than the target <see cref="Size"/>, no constraining is performed and the <paramref name="source"/> <see cref="Size"/> is returned.</returns>
        public static Size ConstrainTo(this Size source, Size target)
        {
            Size targetSize = Size.Empty;
            // The larger of the width and height ratios marks the dimension that overflows most,
            // and that dimension governs. 400 × 200 into 100 × 100 gives ratios 4 and 2, so the
            // width governs: 100 wide and 100 × 200 / 400 = 50 high.
            float targetRatio = (float)source.Width / (float)target.Width;
            float verticalRatio = (float)source.Height / (float)target.Height;

            if (targetRatio > verticalRatio)
            {
                if (targetRatio > 1)
                    targetSize.Width = target.Width;
                else
                    targetSize.Width = source.Width;

                // Multiplying before the integer division keeps precision, as in 100 × 200 / 400 =
                // 50.
                targetSize.Height = (int)(targetSize.Width * source.Height / source.Width);
            }
            else if (targetRatio < verticalRatio)
            {
                if (verticalRatio > 1)
                    targetSize.Height = target.Height;
                else
                    targetSize.Height = source.Height;

                targetSize.Width = (int)(targetSize.Height * source.Width / source.Height);
            }
            else
            {
                // When the ratios are equal the target itself is returned, unless it is larger
                // than the source: 50 × 50 into 100 × 100 gives 50 × 50.
                if (targetRatio > 1)
                {
                    targetSize.Width = target.Width;
                    targetSize.Height = target.Height;
                }
                else
                {
                    targetSize.Width = source.Width;
                    targetSize.Height = source.Height;
                }
            }

            return targetSize;
        }
    }
}
