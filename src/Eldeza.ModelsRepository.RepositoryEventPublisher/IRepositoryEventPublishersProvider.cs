namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Выдаёт слой стека публикации, лежащий под декоратором.
/// </summary>
internal interface IRepositoryEventPublishersProvider
{
    /// <summary>
    /// Возвращает слой, над которым лежит <paramref name="decorator"/>.
    /// </summary>
    IRepositoryEventPublisherInternal GetNestedPublisher(IRepositoryEventPublisherDecorator decorator);
}
