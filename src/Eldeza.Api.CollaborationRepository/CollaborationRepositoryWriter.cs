using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Публикует данные в репозиторий коллаборации.
/// </summary>
public interface ICollaborationRepositoryWriter
{
    /// <summary>
    /// Импортирует модель обмена из потока сериализованных данных (каждая запись — отдельный файл изделия).
    /// Если <paramref name="serializedModel"/> не поддерживает позиционирование (например, поток Kafka),
    /// он автоматически буферизуется в памяти перед импортом.
    /// </summary>
    OperationResult<PublishResult> Publish(RepositoryLocation location, Stream serializedModel);

    /// <summary>
    /// Импортирует модель обмена в репозиторий.
    /// </summary>
    OperationResult<PublishResult> Publish(RepositoryLocation location, IReadOnlyExchangeModel model);

    /// <summary>
    /// Открывает репозиторий и обновляет его на последний commit указанной ветки, не импортируя данные.
    /// </summary>
    OperationResult<Unit> SyncRepository(RepositoryLocation location);
}

/// <summary>
/// Результат публикации данных в репозиторий.
/// </summary>
public enum PublishState
{
    /// <summary>
    /// Выполнена синхронизация изменений с сервером коллаборации.
    /// </summary>
    Pushed,

    /// <summary>
    /// Нет изменений для синхронизации с сервером коллаборации.
    /// </summary>
    NothingToPush
}
