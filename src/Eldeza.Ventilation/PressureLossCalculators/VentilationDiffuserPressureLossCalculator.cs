/*
 * Provides the pressure loss of diffusers by passing a diffuser resistance coefficient calculator
 * to the shared base class. All computation happens in the inherited method.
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
internal sealed class VentilationDiffuserPressureLossCalculator : PressureLossCalculatorWithResistanceCoefficientCalculator<IDiffuserVentilationEquipment>
{
    public VentilationDiffuserPressureLossCalculator([UsedImplicitly] IResistanceCoefficientCalculator<IDiffuserVentilationEquipment>
                                                         resistanceCoefficientCalculator) : base(resistanceCoefficientCalculator)
    {
        // This duplicates the check that the base constructor performs before this body runs.
        Argument.IsNull(resistanceCoefficientCalculator);
    }
}
