/*
 * Per-project calculator for tees. It validates its inputs and delegates to the shared split-item
 * calculation with the tee's branch angle, so tees and crosses use the same formulas.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TeeVentilationEquipmentResistanceCoefficientCalculator :
    SplitItemResistanceCoefficientCalculator<
        ITeeVentilationEquipment>
{
    protected override bool TryCalculate(
        ITeeVentilationEquipment item,
        ConnectionPointTag startPoint,
        ConnectionPointTag endPoint,
        VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
        out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(neighborParameters, nameof(neighborParameters));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        ThrowIf.Argument.IsNull(item, nameof(item));

        // Orientation by system type, the choice between the exhaust and inflow formulas, and
        // every failure case are decided in the base class's TryCalculate.
        return TryCalculate(startPoint, endPoint,
            item.BranchAngle,
            parameters,
            neighborParameters,
            out resistanceCoefficient);
    }
}
