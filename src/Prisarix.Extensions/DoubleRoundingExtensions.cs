using System;

namespace Prisarix.Extensions;

/// <summary>
/// Округление вещественных чисел.
/// </summary>
public static class DoubleRoundingExtensions
{
    /// <summary>
    /// Число, округлённое до <paramref name="digits"/> знаков после запятой.
    /// </summary>
    public static double Round(this double value, int digits) => Math.Round(value, digits);
}
