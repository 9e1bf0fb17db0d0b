using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.TraceRouting.DataCache;
using NaturalSort.Extension;
using Prisarix.Common.Guard;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// Makes the products tree's groups of joint elements. Written from its callers (Eldeza.CadAutomaticTraceRouting.Commands's and Eldeza.CadManualTraceRouting.Commands's group
/// providers); no file of the first commit holds it.
/// </summary>
public static class JointElementProductGroupViewModelCreator
{
    private static readonly NaturalSortComparer ProductNameComparer = new(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// One group for each joint element type that has products the filter allows, in the order of the
    /// types, its products by name.
    /// </summary>
    public static List<TraceRoutingProductGroupViewModel> CreateAllJointElementGroups(
        JointElementsCatalog jointElementsCatalog, IRoutedProductFilter productFilter, Action onProductCheckChanged)
    {
        Guard.ThrowIf.Argument.IsNull(jointElementsCatalog);
        Guard.ThrowIf.Argument.IsNull(productFilter);
        Guard.ThrowIf.Argument.IsNull(onProductCheckChanged);

        var productsByType = new SortedDictionary<JointElementType, List<TraceRoutingNamedProduct>>();
        foreach (var (productId, jointElementInfo) in jointElementsCatalog.JointElementInfos)
        {
            if (!productFilter.IsProductAllowed(productId))
            {
                continue;
            }

            if (!productsByType.TryGetValue(jointElementInfo.JointElementType, out var products))
            {
                products = [];
                productsByType.Add(jointElementInfo.JointElementType, products);
            }

            products.Add(new TraceRoutingNamedProduct(productId, jointElementInfo.ProductName));
        }

        return productsByType
            .Select(pair => new TraceRoutingProductGroupViewModel(
                pair.Key.ToString(),
                pair.Value.OrderBy(product => product.ProductName, ProductNameComparer)
                    .Select(product => new TraceRoutingProductViewModel(product, onProductCheckChanged))
                    .ToArray(),
                onProductCheckChanged))
            .ToList();
    }
}
