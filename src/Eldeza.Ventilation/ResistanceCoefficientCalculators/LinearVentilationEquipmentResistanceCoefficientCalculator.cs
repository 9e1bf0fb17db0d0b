/*
 * Per-project calculator for straight ducts. It turns a friction coefficient into a resistance
 * coefficient by multiplying it by the length-to-diameter ratio.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LinearVentilationEquipmentResistanceCoefficientCalculator :
    ResistanceCoefficientCalculatorBase<ILinearVentilationEquipment>
{
    private readonly IAirParametersCalculator _parametersCalculator;

    public LinearVentilationEquipmentResistanceCoefficientCalculator(IAirParametersCalculator parametersCalculator)
    {
        ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));
        _parametersCalculator = parametersCalculator;
    }

    /// <summary>
    /// Connection points and neighbor data are ignored. The result depends only on the item's
    /// roughness, equivalent diameter and length, and on the segment's air speed and temperature.
    /// </summary>
    protected override bool TryCalculate(
        ILinearVentilationEquipment linearEquipment,
        ConnectionPointTag startPoint,
        ConnectionPointTag endPoint,
        VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
        out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(linearEquipment, nameof(linearEquipment));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        var roughness = linearEquipment.AbsoluteRoughness;
        var equivalentDiameter = linearEquipment.EquivalentDiameter;
        var equipmentLength = linearEquipment.Length;

        // This uses the item's own roughness, not the fixed 1.5 mm used for bends. A failed lookup
        // yields 0 and false.
        if (!_parametersCalculator.TryCalculateFrictionCoefficient(
                roughness, equivalentDiameter,
                parameters.AirSpeed, parameters.AirTemperature, out var frictionCoefficient))
        {
            resistanceCoefficient = 0;
            return false;
        }
        // ζ = λ·L/d. For 5 m of duct with d = 0.25 m and λ = 0.02, this gives 20 × 0.02 = 0.4.
        resistanceCoefficient = (equipmentLength / equivalentDiameter) * frictionCoefficient;
        return true;
    }
}
