/*
 * Asks each registered companion-product provider for the companions of one product and returns
 * all their answers as one sequence, in provider order. Every provider is called eagerly when
 * GetCompanionProducts runs. The joined sequence is then produced lazily from the stored results.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ImportToProject;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentImportCompanionProductsAggregator : IConcurrentImportCompanionProductsAggregator
{
    private readonly IReadOnlyList<IConcurrentImportCompanionProductsProvider> _providers;

    public ConcurrentImportCompanionProductsAggregator(
        IReadOnlyList<IConcurrentImportCompanionProductsProvider> providers)
    {
        Guard.ThrowIf.Argument.IsNull(providers);

        _providers = providers;
    }

    /// <inheritdoc/>
    public IEnumerable<ProductId> GetCompanionProducts(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(product);

        // Collecting into an array here runs every provider now; calling them inside the iterator
        // would put off the calls until the caller enumerates.
        IReadOnlyCollection<ProductId>[] companionProductsOfProviders =
            new IReadOnlyCollection<ProductId>[_providers.Count];

        for (int i = 0; i < _providers.Count; i++)
        {
            companionProductsOfProviders[i] = _providers[i].GetCompanionProducts(
                readAccess,
                product);
        }

        return Concatenate(companionProductsOfProviders);
    }

    /// <summary>
    /// Yields in provider order without removing duplicates: answers [A, B] and [B] give A, B, B.
    /// With no providers, the sequence is empty.
    /// </summary>
    private static IEnumerable<ProductId> Concatenate(
        IReadOnlyCollection<ProductId>[] companionProductsOfProviders)
    {
        foreach (IReadOnlyCollection<ProductId> providerCompanionProducts in companionProductsOfProviders)
        {
            foreach (ProductId companionProduct in providerCompanionProducts)
            {
                yield return companionProduct;
            }
        }
    }
}
