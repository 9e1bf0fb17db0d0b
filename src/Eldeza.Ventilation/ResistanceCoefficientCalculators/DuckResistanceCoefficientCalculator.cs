/*
 * Per-project calculator registration for IDuckVentilationEquipment that only stores an injected
 * IAirParametersCalculator. It overrides nothing, so any result comes from
 * ResistanceCoefficientCalculatorBase.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DuckResistanceCoefficientCalculator : ResistanceCoefficientCalculatorBase<IDuckVentilationEquipment>
{
    private readonly IAirParametersCalculator _parametersCalculator;

    /// <summary>
    /// A null calculator is rejected at construction.
    /// </summary>
    public DuckResistanceCoefficientCalculator(IAirParametersCalculator parametersCalculator)
    {
        ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));
        _parametersCalculator = parametersCalculator;
    }
}
