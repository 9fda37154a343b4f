namespace Renlerix.Isq.Utilities.Extensions._System
{
    /// <summary>
    /// Extension methods for int; the class name follows the pattern of extending the System type
    /// it is named after.
    /// </summary>
    public static class _Int32
    {
        /// <summary>
        /// Bind the input value between the provided minimum and maximum.
        /// </summary>
        /// <param name="source">Input value to bind between minimum and maximum.</param>
        /// <param name="minimum">Minimum value for "source"</param>
        /// <param name="maximum">Maximum value for "source"</param>
        /// <returns>Returns the input "source" bound between "minimum" and "maximum" values</returns>
        public static int Bind(this int source, int minimum, int maximum)
        {
            // Bind before return
            if (source < minimum)
                return minimum;
            else if (source > maximum)
                return maximum;
            else
                return source;
        }

        /// <summary>
        /// Bind the input value between the provided minimum and maximum.
        /// </summary>
        /// <param name="source">Input value to bind between minimum and maximum.</param>
        /// <param name="minimum">Minimum value for "source"</param>
        /// <param name="maximum">Maximum value for "source"</param>
        /// <returns>Returns the input "source" bound between "minimum" and "maximum" values</returns>
        public static int Bind(this int source, decimal minimum, decimal maximum)
        {
            // Call into the type specific bind
            return source.Bind((int)minimum, (int)maximum);
        }
    }
}
