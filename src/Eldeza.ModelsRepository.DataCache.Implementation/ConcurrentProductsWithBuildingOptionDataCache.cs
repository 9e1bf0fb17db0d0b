/*
 * Binds the shared concurrent cache logic of ConcurrentDataCache to
 * IProductsWithBuildingOptionData and adds no members of its own. The container attribute ties its
 * lifetime to scopes matching IProjectLifetimeTag.
 */
using System.Collections.Concurrent;
using Eldeza.EventBroker;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithBuildingOptionDataCache : ConcurrentDataCache<IProductsWithBuildingOptionData>
{
    //======================================================================================
    public ConcurrentProductsWithBuildingOptionDataCache(IConcurrentEventPublisher eventPublisher) :base(eventPublisher)
    {
        // The base constructor runs first, so it has already received eventPublisher by the time
        // this check runs.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
  //--------------------------------------------------------------------------------------
}
