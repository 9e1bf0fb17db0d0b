using Eldeza.ConnectionTree;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Calculates the pressure loss of every directed pass through the elements of one system tree.
/// </summary>
internal interface ITreeNodesPressureLossCalculator
{
    /// <summary>
    /// Calculates the losses of the tree under <paramref name="root"/> from the elements' <paramref name="parameters"/>.
    /// </summary>
    PressureLossCalculatedData Calculate(IConnectionTreeItem root, ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters);
}
