/*
 * Per-project calculator for duct bends. It reads the angle, rounding radius and profile size from
 * the item and hands them, together with the injected air-parameters calculator, to
 * BendResistanceCoefficientCalculator.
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
internal sealed class DuctBendResistanceCoefficientCalculator : ResistanceCoefficientCalculatorBase<IDuctBendVentilationEquipment>
{
    private readonly IAirParametersCalculator _parametersCalculator;
    
    public DuctBendResistanceCoefficientCalculator(IAirParametersCalculator parametersCalculator)
    {
        ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));
        _parametersCalculator = parametersCalculator;
    }
    /// <summary>
    /// Neighbor parameters and connection points play no part here. A bend's coefficient depends
    /// only on its own geometry and on the segment's air speed and temperature.
    /// </summary>
    protected override bool TryCalculate(
        IDuctBendVentilationEquipment item,
        ConnectionPointTag startPoint,
        ConnectionPointTag endPoint,
        VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
        out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        ThrowIf.Argument.IsNull(item, nameof(item));
        
        resistanceCoefficient = BendResistanceCoefficientCalculator.Calculate(
            _parametersCalculator,
            parameters,
            item.Angle,
            item.RoundingRadius,
            item.ProfileWidth,
            item.ProfileHeight);
            
        // Success is reported in every case, including when the bend calculation returns 0 because
        // its friction lookup failed.
        return true;
    }
}
