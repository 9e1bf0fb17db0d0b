/*
 * Supplies the pressure loss of cross ventilation equipment by passing the injected resistance
 * coefficient calculator for that facade type to the shared base. This class adds no logic of its
 * own.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.ModelsRepository.VentilationData;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.PressureLossCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CrossVentilationEquipmentPressureLossCalculator : PressureLossCalculatorWithResistanceCoefficientCalculator<ICrossVentilationEquipment>
{
    public CrossVentilationEquipmentPressureLossCalculator([UsedImplicitly] IResistanceCoefficientCalculator<ICrossVentilationEquipment>
                                                               resistanceCoefficientCalculator) : base(resistanceCoefficientCalculator)
    {
        // The base constructor has already run and checked the same argument by the time this line
        // is reached.
        Argument.IsNull(resistanceCoefficientCalculator);
    }
}
