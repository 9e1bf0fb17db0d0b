using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Слой стека публикации: корневой публикатор или декоратор над ним.
/// </summary>
internal interface IRepositoryEventPublisherInternal
{
    /// <inheritdoc cref="IRepositoryEventPublisher.PublishChanges"/>
    void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions);

    /// <inheritdoc cref="IRepositoryEventPublisher.PublishVCSChanged"/>
    void PublishVCSChanged();

    /// <inheritdoc cref="IRepositoryEventPublisher.PublishLocalChangesListChanged"/>
    void PublishLocalChangesListChanged();
}
