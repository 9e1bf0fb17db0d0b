namespace Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

/// <summary>
/// Контроллер пропуска событий; освобождение возвращает их публикацию.
/// </summary>
public interface IRepositoryEventPublisherSkippingEventsController : IDisposable;
