/*
 * Holds a routing window's product groups, taken from the groups provider with the filter given at
 * construction and again on each UpdateProducts call. The checked and unchecked queries walk every
 * current group's products at call time, so they always show the latest check states.
 * UpdateProducts replaces the whole list with what the provider returns, and the old groups' check
 * states are not copied over.
 */
using System.ComponentModel;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// The products tree of a routing window, its groups given by the window's provider.
/// </summary>
public sealed class TraceRoutingProductsTreeViewModel : ITraceRoutingProductsTreeViewModel
{
    private readonly ITraceRoutingProductGroupViewModelsProvider _groupsProvider;
    /// <summary>
    /// Kept so that groups rebuilt in UpdateProducts get the same callback as the first ones.
    /// </summary>
    private readonly Action _onProductCheckChanged;

    /// <param name="onProductCheckChanged">Called after the user checks or unchecks products.</param>
    public TraceRoutingProductsTreeViewModel(
        ITraceRoutingProductGroupViewModelsProvider groupsProvider, IRoutedProductFilter productFilter, Action onProductCheckChanged)
    {
        Guard.ThrowIf.Argument.IsNull(groupsProvider);
        Guard.ThrowIf.Argument.IsNull(productFilter);
        Guard.ThrowIf.Argument.IsNull(onProductCheckChanged);

        _groupsProvider = groupsProvider;
        _onProductCheckChanged = onProductCheckChanged;
        ProductGroups = groupsProvider.GetAvailableProductGroups(productFilter, onProductCheckChanged);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public IReadOnlyList<TraceRoutingProductGroupViewModel> ProductGroups { get; private set; }

    public void UpdateProducts(IRoutedProductFilter productFilter)
    {
        Guard.ThrowIf.Argument.IsNull(productFilter);

        ProductGroups = _groupsProvider.GetAvailableProductGroups(productFilter, _onProductCheckChanged);
        // Raised after the list is replaced so that a bound view reads the new groups. The
        // constructor raises nothing, because no one can subscribe before it finishes.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProductGroups)));
    }

    public IEnumerable<TraceRoutingNamedProduct> GetCheckedProducts() =>
        GetProducts(isChecked: true).Select(product => product.Product);

    public ConstantSet<ProductId> GetCheckedProductIds() => ToIdSet(GetProducts(isChecked: true));

    public ConstantSet<ProductId> GetUncheckedProductIds() => ToIdSet(GetProducts(isChecked: false));

    /// <summary>
    /// Lazy, so each enumeration reads the current states. For example, groups A{p1 checked, p2
    /// unchecked} and B{p3 checked} give p1 and p3 for true, and p2 for false.
    /// </summary>
    private IEnumerable<TraceRoutingProductViewModel> GetProducts(bool isChecked) =>
        ProductGroups.SelectMany(group => group.Products).Where(product => product.IsChecked == isChecked);

    private static ConstantSet<ProductId> ToIdSet(IEnumerable<TraceRoutingProductViewModel> products)
    {
        // The builder starts with no capacity and grows as ids are added; an empty tree gives an
        // empty set.
        var ids = ConstantSet.CreateBuilder<ProductId>(capacity: 0);
        foreach (var product in products)
        {
            ids.Add(product.Product.ProductId);
        }

        return ids.MoveToConstant();
    }
}
