/*
 * Computes the loss for the Duck facade type through the resistance coefficient base, using the
 * injected coefficient calculator for that type. It adds no behaviour beyond the base.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.ModelsRepository.VentilationData;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DuckPressureLossCalculator : PressureLossCalculatorWithResistanceCoefficientCalculator<IDuckVentilationEquipment>
{
    public DuckPressureLossCalculator([UsedImplicitly] IResistanceCoefficientCalculator<IDuckVentilationEquipment>
                                          resistanceCoefficientCalculator) : base(resistanceCoefficientCalculator)
    {
        // This guard runs after the base constructor, which already rejects a null argument.
        Argument.IsNull(resistanceCoefficientCalculator);
    }
}
