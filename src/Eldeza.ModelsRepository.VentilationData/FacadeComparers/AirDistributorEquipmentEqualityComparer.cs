using System.Linq;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IAirDistributorEquipment"/> facades by their family and their property values.
/// </summary>
public static class AirDistributorEquipmentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IAirDistributorEquipment x, IAirDistributorEquipment y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               x.PressureLossOnVolumetricFlowDependenceInflow.SequenceEqual(y.PressureLossOnVolumetricFlowDependenceInflow) &&
               x.PressureLossOnVolumetricFlowDependenceExhaust.SequenceEqual(y.PressureLossOnVolumetricFlowDependenceExhaust) &&
               Equals(x.EquivalentDiameter, y.EquivalentDiameter);
    }
}
