/*
 * Creates a new collecting-events repository event publisher decorator on every call and ignores
 * the lifetime passed in.
 */
using Eldeza.Container;
using Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;

namespace Eldeza.Api.Repository.Components;

internal sealed class RepositoryEventPublisherDecoratorCollectingEventsFactory : IFactory<IRepositoryEventPublisherDecoratorCollectingEvents>
{
    /// <inheritdoc />
    public IRepositoryEventPublisherDecoratorCollectingEvents Create(ILifetime lifetime) => new RepositoryEventPublisherDecoratorCollectingEvents();
}
