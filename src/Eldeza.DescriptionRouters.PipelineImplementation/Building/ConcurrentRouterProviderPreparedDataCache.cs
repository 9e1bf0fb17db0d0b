/*
 * Caches, for each pair of provider type and router type, the object a registered router provider
 * builds from a router, and hands that object back on later calls. A single lock guards every read
 * and insert on the dictionary, so concurrent callers never race on it. Only the two types form
 * the key, so the router passed on the first call for a pair fixes the cached object for that
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

[PublicAPI]
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRouterProviderPreparedDataCache : IConcurrentRouterProviderPreparedDataCache
{
    /// <summary>
    /// The providers supplied at construction; the lookup searches them in list order.
    /// </summary>
    private readonly IReadOnlyList<IRouterProvider> _productRouterProviders;
    private readonly object _syncRoot = new();
    /// <summary>
    /// Values are stored as object and cast back to the requested router type on the way out.
    /// </summary>
    private readonly Dictionary<(Type routerProviderType, Type routerType), object> _cache = new();

    public ConcurrentRouterProviderPreparedDataCache(IReadOnlyList<IRouterProvider> productRouterProviders)
    {
        Guard.ThrowIf.Argument.IsNull(productRouterProviders);
        _productRouterProviders = productRouterProviders;
    }

    /// <inheritdoc />
    public TDescriptionRouter GetOrAdd<TRouterProvider, TDescriptionRouter>(IRepositoryDescriptionRouterWithNoneData router)
        where TRouterProvider : IRouterProvider<TDescriptionRouter>
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // The factory runs inside the lock, so provider construction is serialized with all other
        // lookups.
        lock (_syncRoot)
        {
            // Keyed by provider and router type; the first registered provider of type
            // TRouterProvider is used, and First throws if none is.
            return (TDescriptionRouter)_cache.GetOrAdd(
                (typeof(TRouterProvider), typeof(TDescriptionRouter)),
                () => 
                    ((IRouterProvider<TDescriptionRouter>) _productRouterProviders
                        .First(p => p is TRouterProvider))
                    .Provide(router)
                );
        }
    }
}
