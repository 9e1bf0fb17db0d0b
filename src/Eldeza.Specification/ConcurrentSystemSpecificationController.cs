using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification;

/// <summary>
/// Scoped to the project lifetime; reacts to changes at any level of the current system data.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSystemSpecificationController : IConcurrentEventSubscriber<
    IDataCacheEntry<ICurrentSystemData>,
    AnyLevelDataCacheChangedEventArgs,
    IPublicationOnPause200MsInEventStormingStrategy,
    IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentSystemSpecificationController(IConcurrentEventPublisher eventPublisher)
    {
        IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// Any change to the current system data only requests a refresh of the lists by systems; bursts
    /// are coalesced by the 200 ms pause strategy and the handler may run on any thread.
    /// </summary>
    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        _eventPublisher.Publish(
            typeof(object),
            new UpdateSpecificSpecificationEventArgs(ModelsRepository.BasicData.SpecificationType.BySystem));
        return Task.CompletedTask;
    }
}
