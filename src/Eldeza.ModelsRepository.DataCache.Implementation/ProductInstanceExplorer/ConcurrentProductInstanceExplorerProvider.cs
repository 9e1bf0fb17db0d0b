/*
 * Hands out one product instance explorer per product instance id within a project lifetime scope,
 * caching each in a concurrent dictionary so repeated ForInstance calls for the same id return the
 * same explorer.
 */
#nullable enable
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using NonBlocking;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceExplorerProvider : IConcurrentProductInstanceExplorerProvider
{
    /// <summary>
    /// Explorers are only added here and nothing removes them, so the cache lives as long as this
    /// provider's scope.
    /// </summary>
    private readonly ConcurrentDictionary<ProductInstanceId, IProductInstanceExplorer> _productInstanceExplorers = new();

    private readonly IReadOnlyList<IConcurrentProductInstanceFragmentProvider> _fragmentProviders;

    public ConcurrentProductInstanceExplorerProvider(IReadOnlyList<IConcurrentProductInstanceFragmentProvider> fragmentProviders)
    {
        Guard.ThrowIf.Argument.IsNull(fragmentProviders);
        _fragmentProviders = fragmentProviders;
    }

    public IProductInstanceExplorer ForInstance(ProductInstanceId productInstanceId)
    {
        // The static factory receives the provider list through the state argument instead of
        // capturing it, and every explorer shares that same list.
        return _productInstanceExplorers.GetOrAdd(productInstanceId,
                                                  static (id, providers) => new ProductInstanceExplorer(providers, id),
                                                  _fragmentProviders);
    }
}
