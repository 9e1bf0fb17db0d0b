using System.Linq;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISystemEnterVentilationEquipment"/> facades by their family and their property values.
/// </summary>
public static class SystemEnterVentilationEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISystemEnterVentilationEquipment x, ISystemEnterVentilationEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.SystemType, y.SystemType) &&
               Equals(x.MaxSpeed, y.MaxSpeed) &&
               Equals(x.AirTemperature, y.AirTemperature) &&
               Equals(x.EquivalentDiameter, y.EquivalentDiameter) &&
               x.ColorTable.SequenceEqual(y.ColorTable);
    }
}
