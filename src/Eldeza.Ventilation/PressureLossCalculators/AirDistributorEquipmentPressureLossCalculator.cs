/*
 * Looks up the pressure loss of an air distributor from one of two tabulated flow-to-pressure
 * curves, chosen by whether the segment belongs to an exhaust or a supply system. The equipment
 * facade on the tree item holds both curves. The segment's air consumption is passed to the shared
 * table lookup, and that lookup's success flag and value are returned unchanged.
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
internal sealed class AirDistributorEquipmentPressureLossCalculator : PressureLossCalculator<IAirDistributorEquipment>
{
    /// <inheritdoc />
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
        // The cast throws InvalidCastException if the item's facade does not implement
        // IAirDistributorEquipment.
        IAirDistributorEquipment equipment = (IAirDistributorEquipment)item.ConnectionTreeItem.FamilyFacade;
        // Exhaust segments read the exhaust curve and supply segments read the inflow curve. Any
        // other system type throws before a lookup happens, so the method never returns false for
        // it.
        IReadOnlyList<VolumetricFlowPressurePair> pressureLossOnVolumetricFlowDependence = parameters.SystemType switch
                                                                                           {
                                                                                               VentilationSystemType.Exhaust => equipment.PressureLossOnVolumetricFlowDependenceExhaust,
                                                                                               VentilationSystemType.Supply  => equipment.PressureLossOnVolumetricFlowDependenceInflow,
                                                                                               _                             => throw new ArgumentOutOfRangeException(nameof(parameters.SystemType), parameters.SystemType, null)
                                                                                           };

        // The neighbour parameters and temperature are not used: the result depends only on the
        // chosen curve and the air consumption.
        return PressureLossCalculatorByVolumetricFlowPressureDependence.TryCalculatePressureLoss(pressureLossOnVolumetricFlowDependence,
                                                                                                 parameters.AirConsumption,
                                                                                                 out pressureLoss);
    }
}
