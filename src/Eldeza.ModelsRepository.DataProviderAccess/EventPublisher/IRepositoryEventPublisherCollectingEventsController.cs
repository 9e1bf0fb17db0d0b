namespace Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

/// <summary>
/// Контроллер накопления событий; освобождение прекращает накопление.
/// </summary>
public interface IRepositoryEventPublisherCollectingEventsController : IDisposable
{
    /// <summary>
    /// Публикует накопленные события подписчикам.
    /// </summary>
    void PublishCollectedEvents();

    /// <summary>
    /// Отбрасывает накопленные события.
    /// </summary>
    void DropCollectedEvents();
}
