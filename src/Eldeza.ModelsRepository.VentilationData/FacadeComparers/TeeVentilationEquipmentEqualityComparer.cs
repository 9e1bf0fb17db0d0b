using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITeeVentilationEquipment"/> facades by their family and their property values.
/// </summary>
public static class TeeVentilationEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITeeVentilationEquipment x, ITeeVentilationEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.BranchAngle, y.BranchAngle) &&
               Equals(x.TrunkLength, y.TrunkLength) &&
               Equals(x.BranchLength, y.BranchLength) &&
               Equals(x.DistanceToIntersection, y.DistanceToIntersection);
    }
}
