using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IRepeatAlongAxisParameters"/> facades by their family and their property values.
/// </summary>
public static class RepeatAlongAxisParametersEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IRepeatAlongAxisParameters x, IRepeatAlongAxisParameters y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Transformation, y.Transformation) &&
               Equals(x.DistanceBetweenElements, y.DistanceBetweenElements) &&
               Equals(x.MinimumLastSegmentLengthBetweenElements, y.MinimumLastSegmentLengthBetweenElements);
    }
}
