namespace Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;

/// <summary>
/// Декоратор, пропускающий все события.
/// </summary>
internal interface IRepositoryEventPublisherDecoratorSkippingEvents : IRepositoryEventPublisherDecorator;
