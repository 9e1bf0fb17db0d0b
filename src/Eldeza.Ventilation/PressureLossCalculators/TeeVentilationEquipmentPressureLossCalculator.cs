/*
 * Calculates tee losses through the resistance coefficient base. The injected tee coefficient
 * calculator receives the neighbour parameters, which a branching fitting can draw on.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.ModelsRepository.VentilationData;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TeeVentilationEquipmentPressureLossCalculator : PressureLossCalculatorWithResistanceCoefficientCalculator<ITeeVentilationEquipment>
{
    public TeeVentilationEquipmentPressureLossCalculator([UsedImplicitly] IResistanceCoefficientCalculator<ITeeVentilationEquipment>
                                                             resistanceCoefficientCalculator) : base(resistanceCoefficientCalculator)
    {
        // The base constructor runs before this body and already rejects null here.
        Argument.IsNull(resistanceCoefficientCalculator);
    }
}
