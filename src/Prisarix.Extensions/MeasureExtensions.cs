namespace Prisarix.Extensions;

/// <summary>
/// Whether a number the CAD host gives is a measure at all.
/// </summary>
public static class MeasureExtensions
{
    /// <summary>
    /// False for NaN and the infinities, which the host gives where it has no value.
    /// </summary>
    public static bool IsValidMeasure(this double value) => double.IsFinite(value);
}
