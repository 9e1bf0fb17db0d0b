/*
 * Specializes ConcurrentDataCache for IProductsWithLevelOptionData without adding behaviour. Its
 * container lifetime is bound to scopes matching IProjectLifetimeTag, the same as the
 * building-option cache.
 */
using System.Collections.Concurrent;
using Eldeza.EventBroker;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithLevelOptionDataCache : ConcurrentDataCache<IProductsWithLevelOptionData>
{
    //======================================================================================
    public ConcurrentProductsWithLevelOptionDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        // This check runs only after base(eventPublisher) has completed, because C# runs the base
        // constructor before this body.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
    //--------------------------------------------------------------------------------------
}
