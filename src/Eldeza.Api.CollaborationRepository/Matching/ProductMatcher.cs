/*
 * Maps each product in the exchange model structure to at most one repository product. Existing
 * products are looked up directly by their deserialized id. New products are matched by comparing
 * key properties against the full repository product list, and linear products only against
 * repository products that can be segments. A missing existing product, or a new product matching
 * several repository products, is logged and left unmatched. A repository product already claimed
 * by an earlier exchange product is logged and not assigned again. Unknown product subtypes throw.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Serialization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.ComponentModel;
using System.Linq;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class ProductMatcher : IProductMatcher
{
    private readonly IModelIdSerializer _modelIdSerializer;
    private readonly IKeyValueIdentityComparer _keyValueComparer;

    public ProductMatcher(IKeyValueIdentityComparer keyValueComparer, IModelIdSerializer modelIdSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(keyValueComparer);
        Guard.ThrowIf.Argument.IsNull(modelIdSerializer);
        _keyValueComparer = keyValueComparer;
        _modelIdSerializer = modelIdSerializer;
    }

    public ConstantDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> Match(IRepositoryReadAccess access, ExchangeModelStructure modelStructure, OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(modelStructure);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        var matchedProductIds = new HashSet<ModelId>();
        // Sized to the number of exchange products and keyed by reference, so each exchange object
        // gets its own entry.
        var matched = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProduct, IReadOnlyProduct>(modelStructure.Products.Count, ReferenceEqualityComparer.Instance);
        // The repository list is fetched once and reused for every new product, and the shared
        // comparison caches field values across all of them.
        var repositoryProducts = access.GetProducts();
        var keyValuesComparison = new KeyValuesComparison(_keyValueComparer);
        foreach (var product in modelStructure.Products)
        {
            var matchedProduct = product switch
            {
                IReadOnlyExistingExchangeProduct existingProduct => FindExisting(access, existingProduct, operationDiagnosticLog),
                IReadOnlyNewExchangeProduct newProduct => FindNew(repositoryProducts, newProduct, keyValuesComparison, operationDiagnosticLog),
                _ => throw new InvalidOperationException($"Unknown product type '{product.GetType()}'."),
            };

            if (matchedProduct is not null)
            {
                // Claims are tracked by ProductId; the first exchange product to reach a
                // repository product keeps it.
                if (!matchedProductIds.Add(matchedProduct.ProductId))
                {
                    operationDiagnosticLog.Report(Resources.Diagnostics.RepositoryProductMatchedMoreThanOnce(matchedProduct.Id), OutputLevel.Warning);
                }
                else
                {
                    matched.Add(product, matchedProduct);
                }
            }
        }

        return matched.MoveToConstant();
    }

    private IReadOnlyProduct? FindExisting(IRepositoryReadAccess access, IReadOnlyExistingExchangeProduct product, OperationDiagnosticLog operationDiagnosticLog)
    {
        var id = _modelIdSerializer.Deserialize(product.ProductId.SerializedValue);
        if (access.TryGetProduct(id, out var matchedProduct))
        {
            return matchedProduct;
        }

        operationDiagnosticLog.Report(Resources.Refusals.ProductNotFound(product.ProductId), OutputLevel.Warning);
        return null;
    }

    /// <summary>
    /// Marks the method's string literals, such as the join separator, as not meant for
    /// localization.
    /// </summary>
    [Localizable(false)]
    private static IReadOnlyProduct? FindNew(IReadOnlyList<IReadOnlyProduct> repositoryProducts, IReadOnlyNewExchangeProduct product, KeyValuesComparison keyValuesComparison, OperationDiagnosticLog operationDiagnosticLog)
    {
        // All matches are collected rather than only the first, so that ambiguity can be detected;
        // the cheap eligibility check runs before any key values are evaluated.
        var products = repositoryProducts
            .Where(repositoryProduct => CanBeMatchedByKeys(product, repositoryProduct)
                && keyValuesComparison.AreIdentical(product.KeyProperties, repositoryProduct))
            .ToList();

        // With two or more matches no product is chosen: the warning lists every candidate id and
        // null is returned.
        if (products.Count > 1)
        {
            operationDiagnosticLog.Report(Resources.Diagnostics.ModelProductMatchesSeveralRepositoryProducts(string.Join<ProductId>(", ", products.Select(candidate => candidate.Id))), OutputLevel.Warning);
            return null;
        }

        // No matches gives null without any diagnostic.
        return products.FirstOrDefault();
    }

    private static bool CanBeMatchedByKeys(IReadOnlyNewExchangeProduct product, IReadOnlyProduct repositoryProduct)
    {
        // Non-linear products are always eligible; linear ones only when the repository product
        // can be a segment.
        return product is not IReadOnlyExchangeLinearProduct || LinearSegments.CanBeSegment(repositoryProduct);
    }
}
