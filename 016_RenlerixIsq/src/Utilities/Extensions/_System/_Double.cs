using System;

namespace Renlerix.Isq.Utilities.Extensions._System
{
    public static class _Double
    {
        #region Bind

        
        /// <summary>
        /// Clamps to [minimum, maximum], checking minimum first. NaN fails both comparisons and is
        /// returned unchanged.
        /// </summary>
        public static double Bind(this double source, double minimum, double maximum)
        {
            if (source < minimum)
                return minimum;

            if (source > maximum)
                return maximum;

            return source;
        }

        #endregion

        /// <summary>
        /// Truncates the specified <paramref name="source"/> (removing its decimal places) and returns the result.
        /// </summary>
        /// <param name="source">The <see cref="Double"/> to be truncated.</param>
        /// <returns>A truncated <see cref="Double"/>.</returns>
        public static double Truncate(this double source)
        {
            // Rounds toward zero, so -2.7 becomes -2.
            return Math.Truncate(source);
        }
    }
}
