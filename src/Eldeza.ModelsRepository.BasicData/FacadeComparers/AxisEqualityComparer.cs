using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IAxis"/> facades by their family and their property values.
/// </summary>
public static class AxisEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IAxis x, IAxis y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.TraceSegmentInterpolation, y.TraceSegmentInterpolation) &&
               x.InterpolationPoints.SequenceEqual(y.InterpolationPoints) &&
               Equals(x.BeginOffset, y.BeginOffset) &&
               Equals(x.EndOffset, y.EndOffset);
    }
}
