using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDiffuserVentilationEquipment"/> facades by their family and their property values.
/// </summary>
public static class DiffuserVentilationEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDiffuserVentilationEquipment x, IDiffuserVentilationEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Length, y.Length) &&
               Equals(x.FirstEndEquivalentDiameter, y.FirstEndEquivalentDiameter) &&
               Equals(x.SecondEndEquivalentDiameter, y.SecondEndEquivalentDiameter);
    }
}
