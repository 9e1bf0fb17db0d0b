/*
 * Concurrent cache of project view clip reference cyclic-dependency data. All behavior comes from
 * ConcurrentDataCache, and the container attribute creates one instance per lifetime scope tagged
 * IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.Implementation;


namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache
  : ConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>
{
    public ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache(Eldeza.EventBroker.IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // This check runs only after base(eventPublisher) has completed, since the base
        // constructor call comes before the constructor body.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, "eventPublisher");
    }
}
