namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Слой стека публикации, положенный поверх другого слоя.
/// </summary>
internal interface IRepositoryEventPublisherDecorator : IRepositoryEventPublisherInternal;
