using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Calculates the airflow, speed and minimum cross-section of every element of the ventilation trees.
/// </summary>
internal interface IAerodynamicCalculator
{
    /// <summary>
    /// Calculates the results of the trees under <paramref name="roots"/> from the elements' areas and the entered airflows.
    /// </summary>
    ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> Calculate(ReadOnlyList<IConnectionTreeItem> roots,
        IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas,
        IEnumerable<IdentifiedAirConsumption> editableAirConsumptions);
}
