using System;

namespace Eldeza.Utils
{
    /// <summary>
    /// Rounding of computed values that are meant to be exact.
    /// </summary>
    public static class DoubleUtils
    {
        /// <summary>
        /// Zero when the value lies within <paramref name="epsilon"/> of zero, else the value itself.
        /// </summary>
        public static double SnapToZeroIfSmall(this double value, double epsilon) =>
            Math.Abs(value) <= epsilon ? 0.0 : value;
    }
}
