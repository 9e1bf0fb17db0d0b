/*
 * Pairs the nested instances of each new product in the model structure with those of its paired
 * stored product. The pairing itself is done by NestedInstancesMatcher, and IndexContent is passed
 * as the callback that builds each owner's index of stored instances. For linear owners, that
 * index leaves out connection points.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using System.Linq;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Matching;

/// <summary>
/// Pairs nested content only for the new products of the model structure.
/// </summary>
internal sealed class ProductContentMatcher : IProductContentMatcher
{
    private readonly NestedInstancesMatcher _nestedInstancesMatcher;

    public ProductContentMatcher(NestedInstancesMatcher nestedInstancesMatcher)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstancesMatcher);
        _nestedInstancesMatcher = nestedInstancesMatcher;
    }

    public ProductInstancesMatch Match(
        ExchangeModelStructure modelStructure,
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(modelStructure);
        Guard.ThrowIf.Argument.IsStructNotInitialized(matchedProducts.IsValid);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Only new products are passed as owners, but matchedProducts is passed in full, so a
        // nested instance can be paired through a product of either kind.
        return _nestedInstancesMatcher.Match(modelStructure.NewProducts.AsEnumerable(), matchedProducts, IndexContent, operationDiagnosticLog);
    }

    /// <summary>
    /// Called once for each owner that has a paired stored product. The incoming product decides
    /// whether connection points are dropped, and the stored product supplies the instances.
    /// </summary>
    private static NestedInstancesIndex IndexContent(IReadOnlyExchangeProduct product, IReadOnlyProduct repositoryProduct)
    {
        IEnumerable<IReadOnlyProductInstance> instances = repositoryProduct.NestedInstances;
        // Connection points are left out for linear owners, so they are never paired and never
        // listed as obsolete.
        if (product is IReadOnlyExchangeLinearProduct)
        {
            instances = repositoryProduct.NestedInstances.Where(instance => !LinearSegments.IsConnectionPoint(instance));
        }

        // The list is built here, so the filter runs once per owner and not on each later
        // enumeration of the index.
        return new(instances.ToConstantList());
    }
}
