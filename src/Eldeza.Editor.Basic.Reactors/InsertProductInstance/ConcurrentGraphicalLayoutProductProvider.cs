/*
 * Finds the product that provides a given graphical layout kind, and caches product ids by kind
 * for the project scope. TryGetGraphicalLayout first looks in the concurrent dictionary and checks
 * that the cached id still resolves through the caller's cloning access. If it does not, the stale
 * entry is dropped. TryGetStandardGraphicalLayout then imports every standard product of the
 * IDwgViewTemplateGraphicalLayout family, records each product's kind in the shared dictionary and
 * returns the product whose kind matches the request.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.ProgramRepository;
using Eldeza.ServerUtils.ProgramRepository.Products;
using System.Collections.Concurrent;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance;

/// <summary>
/// There is one instance per project lifetime scope, so the kind-to-id cache is shared by every
/// caller in a project and can be reached from several threads at once.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicalLayoutProductProvider : IConcurrentGraphicalLayoutProductProvider
{
    private readonly IConcurrentStandardProductsRepositoryDataProvider _standardProductsRepositoryDataProvider;
    private readonly IConcurrentProgramRepositoriesImportHelper _importHelper;
    /// <summary>
    /// Maps each layout kind to the id of the last product found for it. The standard scan writes
    /// entries, and an entry is removed once its id no longer resolves.
    /// </summary>
    private readonly ConcurrentDictionary<GraphicalLayoutKind, ModelId> _graphicalLayoutProducts = new();

    public ConcurrentGraphicalLayoutProductProvider(
        IConcurrentStandardProductsRepositoryDataProvider standardProductsRepositoryDataProvider,
        IConcurrentProgramRepositoriesImportHelper importHelper)
    {
        _ = Guard.ThrowIf.Argument.IsNull(importHelper);
        _ = Guard.ThrowIf.Argument.IsNull(standardProductsRepositoryDataProvider);

        _standardProductsRepositoryDataProvider = standardProductsRepositoryDataProvider;
        _importHelper = importHelper;
    }

    public bool TryGetGraphicalLayout(
        GraphicalLayoutKind graphicalLayoutKind,
        ICloningRepositoryAccess cloningAccess,
        [MaybeNullWhen(returnValue: false)] out IProduct graphicalLayoutProduct)
    {
        _ = Guard.ThrowIf.Argument.IsNull(cloningAccess);

        graphicalLayoutProduct = null;

        if (_graphicalLayoutProducts.TryGetValue(graphicalLayoutKind, out var productId))
        {
            // A cached id is only a hint. It must still resolve through this particular cloning
            // access; otherwise the scan below runs instead.
            if (cloningAccess.TryGetRootObject(productId, out IProduct? cachedProduct))
            {
                graphicalLayoutProduct = cachedProduct;

                return true;
            }

            // The stale entry is removed before the rescan writes a fresh id for this kind. The
            // result is discarded, so a race where another thread already removed it does no harm.
            _ = _graphicalLayoutProducts.TryRemove(graphicalLayoutKind, out _);
        }

        return TryGetStandardGraphicalLayout(graphicalLayoutKind, cloningAccess, out graphicalLayoutProduct);
    }

    /// <summary>
    /// Rebuilds the cache from the standard products repository and returns the product whose
    /// predefined family reports the requested kind.
    /// </summary>
    private bool TryGetStandardGraphicalLayout(GraphicalLayoutKind graphicalLayoutKind, ICloningRepositoryAccess cloningAccess, [MaybeNullWhen(returnValue: false)] out IProduct graphicalLayoutProduct)
    {
        graphicalLayoutProduct = null;

        var productsByFamilies = _standardProductsRepositoryDataProvider.GetProductsByFamilies();

        // If no standard products are registered for the layout family, no layout can be found and
        // nothing is cached.
        if (!productsByFamilies.TryGetValue(typeof(IDwgViewTemplateGraphicalLayout), out var productDescriptions))
        {
            return false;
        }

        ProductPredefinedFamily<IDwgViewTemplateGraphicalLayout> predefinedFamily = default;

        foreach (var productDescription in productDescriptions)
        {
            // A single product that cannot be imported, or that lacks the predefined family, ends
            // the whole scan with false, even if an earlier product already matched. Entries
            // cached before that point stay in the dictionary.
            if (!_importHelper.TryGetOrImportProgramProduct(productDescription.ProductId.ModelId, cloningAccess, out var product)
                || !product.TryGetPredefinedFamily(out predefinedFamily))
            {
                return false;
            }

            var currentGraphicalLayoutKind = predefinedFamily.Facade().GraphicalLayoutKind;

            // Every scanned product is cached under its own kind, so one scan also fills the cache
            // for other kinds. When two products share a kind, the later one overwrites the
            // earlier.
            _graphicalLayoutProducts[currentGraphicalLayoutKind] = product.ProductId;

            // There is no break, so the loop goes on filling the cache. If several products match
            // the requested kind, the last one is returned.
            if (currentGraphicalLayoutKind == graphicalLayoutKind)
            {
                graphicalLayoutProduct = product;
            }
        }

        // Returns false when the scan finishes without meeting the requested kind, for example
        // when the family's product list is empty.
        return graphicalLayoutProduct is not null;
    }
}
