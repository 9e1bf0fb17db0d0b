using Eldeza.ConnectionTree;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Calculates the pressure losses of the elements of every ventilation system.
/// </summary>
internal interface IVentilationSystemPressureLossCalculator
{
    /// <summary>
    /// Calculates the losses of the systems under <paramref name="roots"/> from the elements' <paramref name="parameters"/>.
    /// </summary>
    ConstantDictionary<ProductInstanceId, PressureLossCalculationResult> CalculatePressureLoss(ReadOnlyList<IConnectionTreeItem> roots,
        ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters);
}
