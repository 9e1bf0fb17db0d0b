namespace Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;

/// <summary>
/// Декоратор, копящий события до их публикации или отбрасывания.
/// </summary>
internal interface IRepositoryEventPublisherDecoratorCollectingEvents : IRepositoryEventPublisherDecorator
{
    /// <summary>
    /// Передаёт накопленные события слою под декоратором и забывает их.
    /// </summary>
    void PublishCollectedEvents(NestedRepositoryEventPublisher nestedPublisher);

    /// <summary>
    /// Забывает накопленные события.
    /// </summary>
    void DropCollectedEvents();
}
