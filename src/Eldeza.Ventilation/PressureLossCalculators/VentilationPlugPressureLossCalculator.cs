/*
 * Reports that a plug causes no pressure loss. Every call succeeds with zero pascals, whatever the
 * item, segment, neighbours or temperature.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationPlugPressureLossCalculator : PressureLossCalculator<IPlugVentilationEquipment>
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
        // No argument is checked or read, so even null inputs return true with zero. A plug
        // therefore never stops a calculation that relies on the success flag.
        pressureLoss = Pascal.Zero;
        
        return true;
    }
}
