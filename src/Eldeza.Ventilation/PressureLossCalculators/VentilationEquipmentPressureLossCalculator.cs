/*
 * Reads the pressure loss of fixture ventilation equipment from the single flow-to-pressure curve
 * stored on its facade. The curve is looked up at the segment's air consumption through the shared
 * range table helper. Unlike the air distributor, the system type plays no part, and the neighbour
 * parameters and temperature are ignored.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationEquipmentPressureLossCalculator : PressureLossCalculator<IFixturesVentilationEquipment>
{
    public override bool TryCalculatePressureLoss(DirectedConnectionTreeItem item,
                                                  VentilationSegmentParameters
                                                      parameters,
                                                  IReadOnlyDictionary<ConnectionPointTag,
                                                      NeighborElementParameters>
                                                      neighborParameters,
                                                  Temperature temperature,
                                                  out Pascal pressureLoss)
    {
        Argument.IsNull(parameters);
        Argument.IsNull(item);

        // The cast throws InvalidCastException when the item's facade is of another type. A
        // rejected curve point or a failed lookup returns false with zero loss.
        return PressureLossCalculatorByVolumetricFlowPressureDependence.TryCalculatePressureLoss(((IFixturesVentilationEquipment)item.ConnectionTreeItem.FamilyFacade)
                                                                                                      .PressureLossOnVolumetricFlowDependence,
                                                                                                 parameters.AirConsumption,
                                                                                                 out pressureLoss);
    }
}
