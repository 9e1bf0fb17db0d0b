using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Подписывает и отписывает подписчиков на события репозитория.
/// </summary>
public interface IRepositoryEventReactorController
{
    /// <summary>
    /// Добавляет подписчика.
    /// </summary>
    void AddReactor(IDataProviderChangeReactor reactor);

    /// <summary>
    /// Удаляет подписчика; возвращает <c>false</c>, если его не было.
    /// </summary>
    bool RemoveReactor(IDataProviderChangeReactor reactor);
}
