using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ILinearVolume"/> facades by their family and their property values.
/// </summary>
public static class LinearVolumeEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ILinearVolume x, ILinearVolume y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Length, y.Length) &&
               Equals(x.TargetLength, y.TargetLength) &&
               Equals(x.IsLastElement, y.IsLastElement) &&
               Equals(x.InProfile, y.InProfile) &&
               Equals(x.InWidth, y.InWidth) &&
               Equals(x.InHeight, y.InHeight) &&
               Equals(x.OutProfile, y.OutProfile) &&
               Equals(x.OutWidth, y.OutWidth) &&
               Equals(x.OutHeight, y.OutHeight);
    }
}
