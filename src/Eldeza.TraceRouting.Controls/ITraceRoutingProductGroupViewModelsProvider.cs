using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// Gives a routing window the groups of its products tree. Written from its implementations (166's and
/// 196's group providers); no file of the first commit holds it.
/// </summary>
public interface ITraceRoutingProductGroupViewModelsProvider
{
    /// <summary>
    /// The groups of the products the filter allows, all checked.
    /// </summary>
    IReadOnlyList<TraceRoutingProductGroupViewModel> GetAvailableProductGroups(IRoutedProductFilter productFilter, Action onProductCheckChanged);
}
