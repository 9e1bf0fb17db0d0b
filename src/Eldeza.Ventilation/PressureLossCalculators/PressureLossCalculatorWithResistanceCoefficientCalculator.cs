/*
 * Serves as the base for calculators whose loss comes from a local resistance coefficient. An
 * injected calculator for the facade type derives the coefficient from the tree item, the segment
 * parameters and the neighbour parameters. The inherited overload then combines the coefficient
 * with the segment's air speed and the temperature to give a pascal value. Subclasses only supply
 * their coefficient calculator.
 */
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

public abstract class PressureLossCalculatorWithResistanceCoefficientCalculator<TFacade> : PressureLossCalculator<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Set once in the constructor and never null afterwards.
    /// </summary>
    private readonly IResistanceCoefficientCalculator<TFacade> _resistanceCoefficientCalculator;

    protected PressureLossCalculatorWithResistanceCoefficientCalculator(IResistanceCoefficientCalculator<TFacade>
                                                                            resistanceCoefficientCalculator)
    {
        Argument.IsNull(resistanceCoefficientCalculator);
        _resistanceCoefficientCalculator = resistanceCoefficientCalculator;
    }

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
        Argument.IsNull(neighborParameters);
        Argument.IsNull(parameters);
        Argument.IsNull(item);

        // The coefficient is found first, and the air speed is used only when that succeeds. The
        // inherited overload's flag and value are returned as they are.
        if (_resistanceCoefficientCalculator.TryCalculate(item, parameters, neighborParameters, out double resistanceCoefficient))
            return base.TryCalculatePressureLoss(resistanceCoefficient, parameters.AirSpeed, temperature, out pressureLoss);

        // A failed coefficient gives zero and false, so callers must check the flag rather than
        // trust the zero.
        pressureLoss = Pascal.Zero;

        return false;
    }
}
