namespace Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

/// <summary>
/// Управляет публикацией событий репозитория: на время работы возвращённого контроллера события копятся или пропускаются.
/// </summary>
public interface IRepositoryEventPublisherController
{
    /// <summary>
    /// Начинает копить события до вызова <see cref="IRepositoryEventPublisherCollectingEventsController.PublishCollectedEvents"/>.
    /// </summary>
    IRepositoryEventPublisherCollectingEventsController CollectEvents();

    /// <summary>
    /// Пропускает все события до освобождения возвращённого контроллера.
    /// </summary>
    IRepositoryEventPublisherSkippingEventsController SkipEvents();
}
