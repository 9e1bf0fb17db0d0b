using System;
using System.Globalization;

namespace Eldeza.Utils
{
    /// <summary>
    /// Rounding of computed values that are meant to be exact, and numbers read from text.
    /// </summary>
    public static class DoubleUtils
    {
        /// <summary>
        /// Zero when the value lies within <paramref name="epsilon"/> of zero, else the value itself.
        /// </summary>
        public static double SnapToZeroIfSmall(this double value, double epsilon) =>
            Math.Abs(value) <= epsilon ? 0.0 : value;

        /// <summary>
        /// The number the text gives in the invariant culture ("1.5" is one and a half in any locale).
        /// </summary>
        public static double ParseWithInvariantCulture(string value) =>
            double.Parse(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The number the text gives in the invariant culture; false when it gives none ("1,5" is none).
        /// </summary>
        public static bool TryParseWithInvariantCulture(this string value, out double result) =>
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
    }
}
