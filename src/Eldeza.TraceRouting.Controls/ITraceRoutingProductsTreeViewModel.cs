using System.ComponentModel;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// The products tree of a routing window, where the user unchecks the products routing is not to use.
/// Written from its callers (Eldeza.CadAutomaticTraceRouting.Commands's and Eldeza.CadManualTraceRouting.Commands's routing view models and Eldeza.CadManualTraceRouting.Commands's command); no file of the first
/// commit holds it.
/// </summary>
public interface ITraceRoutingProductsTreeViewModel : INotifyPropertyChanged
{
    IReadOnlyList<TraceRoutingProductGroupViewModel> ProductGroups { get; }

    /// <summary>
    /// Rebuilds the tree with the products the filter allows, all checked.
    /// </summary>
    void UpdateProducts(IRoutedProductFilter productFilter);

    IEnumerable<TraceRoutingNamedProduct> GetCheckedProducts();

    ConstantSet<ProductId> GetCheckedProductIds();

    ConstantSet<ProductId> GetUncheckedProductIds();
}
