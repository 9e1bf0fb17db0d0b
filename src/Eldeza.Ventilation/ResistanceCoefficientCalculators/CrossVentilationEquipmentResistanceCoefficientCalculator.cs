/*
 * Per-project calculator for cross fittings. It checks its inputs, then passes the fitting's
 * branch angle, the segment parameters and the neighbor data to the shared split-item calculation
 * in SplitItemResistanceCoefficientCalculator, which picks the flow path and the formula.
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
internal sealed class CrossVentilationEquipmentResistanceCoefficientCalculator :
    SplitItemResistanceCoefficientCalculator<
        ICrossVentilationEquipment>
{
    protected override bool TryCalculate(
        ICrossVentilationEquipment item,
        ConnectionPointTag startPoint,
        ConnectionPointTag endPoint,
        VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborsParameters,
        out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(neighborsParameters, nameof(neighborsParameters));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        ThrowIf.Argument.IsNull(item, nameof(item));

        // Only BranchAngle is read from the item. All flow data comes from the neighbor
        // dictionary, which is keyed by connection point.
        return TryCalculate(startPoint, endPoint,
            item.BranchAngle,
            parameters,
            neighborsParameters,
            out resistanceCoefficient);
    }
}
