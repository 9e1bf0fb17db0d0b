using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDuctBendVentilationEquipment"/> facades by their family and their property values.
/// </summary>
public static class DuctBendVentilationEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDuctBendVentilationEquipment x, IDuctBendVentilationEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.RoundingRadius, y.RoundingRadius) &&
               Equals(x.Angle, y.Angle) &&
               Equals(x.ProfileHeight, y.ProfileHeight) &&
               Equals(x.ProfileWidth, y.ProfileWidth);
    }
}
