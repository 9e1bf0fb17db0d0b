using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IMinimumAllowableCrossSectionalArea"/> facades by their family and their property values.
/// </summary>
public static class MinimumAllowableCrossSectionalAreaEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IMinimumAllowableCrossSectionalArea x, IMinimumAllowableCrossSectionalArea y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.MinimumAllowableCrossSectionalArea, y.MinimumAllowableCrossSectionalArea);
    }
}
