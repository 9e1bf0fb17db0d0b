namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Нижний слой стека публикации, передающий события подписчикам.
/// </summary>
internal interface IRootRepositoryEventPublisherInternal : IRepositoryEventPublisherInternal;
