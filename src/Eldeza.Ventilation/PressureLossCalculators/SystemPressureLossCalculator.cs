/*
 * Covers system entry equipment by giving its resistance coefficient calculator to the shared
 * base, which computes the loss from that coefficient. The class itself has no further logic.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.ModelsRepository.VentilationData;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class SystemPressureLossCalculator : PressureLossCalculatorWithResistanceCoefficientCalculator<ISystemEnterVentilationEquipment>
{
    public SystemPressureLossCalculator([UsedImplicitly] IResistanceCoefficientCalculator<ISystemEnterVentilationEquipment>
                                            resistanceCoefficientCalculator) : base(resistanceCoefficientCalculator)
    {
        // This guard is reached only after the base constructor has checked the same argument.
        Argument.IsNull(resistanceCoefficientCalculator);
    }
}
