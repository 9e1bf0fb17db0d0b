using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Equality of <see cref="TransformationMatrix"/> with a tolerance.
/// </summary>
public static class TransformationMatrixTolerance
{
    /// <summary>
    /// True when the translations differ by no more than <paramref name="tolerance"/> meters per
    /// coordinate and each axis by no more than <paramref name="tolerance"/> per component.
    /// </summary>
    public static bool AreEqual(TransformationMatrix first, TransformationMatrix second, double tolerance)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        return first.Translation.Equals(second.Translation, ValueObjectsAccess.Meter.FromMeter(tolerance)) &&
               first.XAxis.Equals(second.XAxis, tolerance) &&
               first.YAxis.Equals(second.YAxis, tolerance) &&
               first.ZAxis.Equals(second.ZAxis, tolerance);
    }
}
