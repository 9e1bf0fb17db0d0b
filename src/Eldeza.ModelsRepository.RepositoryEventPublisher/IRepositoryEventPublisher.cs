using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Публикует события репозитория его подписчикам.
/// </summary>
public interface IRepositoryEventPublisher
{
    /// <summary>
    /// Публикует изменения модели.
    /// </summary>
    void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions);

    /// <summary>
    /// Публикует изменение состояния системы контроля версий.
    /// </summary>
    void PublishVCSChanged();

    /// <summary>
    /// Публикует изменение списка локальных изменений.
    /// </summary>
    void PublishLocalChangesListChanged();
}
