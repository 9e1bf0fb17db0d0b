/*
 * Creates a new skipping-events repository event publisher decorator on every call and ignores the
 * lifetime passed in.
 */
using Eldeza.Container;
using Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;

namespace Eldeza.Api.Repository.Components;

internal sealed class RepositoryEventPublisherDecoratorSkippingEventsFactory : IFactory<IRepositoryEventPublisherDecoratorSkippingEvents>
{
    /// <inheritdoc />
    public IRepositoryEventPublisherDecoratorSkippingEvents Create(ILifetime lifetime) => new RepositoryEventPublisherDecoratorSkippingEvents();
}
