using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// Gives a routing window the groups of its products tree. Written from its implementations (Eldeza.CadAutomaticTraceRouting.Commands's and
/// Eldeza.CadManualTraceRouting.Commands's group providers); no file of the first commit holds it.
/// </summary>
public interface ITraceRoutingProductGroupViewModelsProvider
{
    /// <summary>
    /// The groups of the products the filter allows, all checked.
    /// </summary>
    IReadOnlyList<TraceRoutingProductGroupViewModel> GetAvailableProductGroups(IRoutedProductFilter productFilter, Action onProductCheckChanged);
}
