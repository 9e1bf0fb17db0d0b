using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ILinearVentilationEquipment"/> facades by their family and their property values.
/// </summary>
public static class LinearVentilationEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ILinearVentilationEquipment x, ILinearVentilationEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.EquivalentDiameter, y.EquivalentDiameter) &&
               Equals(x.AbsoluteRoughness, y.AbsoluteRoughness) &&
               Equals(x.Length, y.Length);
    }
}
