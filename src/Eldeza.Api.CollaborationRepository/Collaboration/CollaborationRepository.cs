/*
 * Each public operation checks its arguments with Guard and passes them unchanged to one of two
 * delegates, returning that delegate's OperationResult as it is. OpenReadSession, GetLevels and
 * GetProductStructure go to the reader. Both Publish overloads and SyncRepository go to the
 * writer. The only state is the two delegate references, which the constructor sets once.
 */
using Eldeza.Api.CollaborationRepository.Reading;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Read;

namespace Eldeza.Api.CollaborationRepository.Collaboration;

/// <summary>
/// Фасад коллаборации: чтение делегирует <see cref="ICollaborationRepositoryReader"/>, запись —
/// <see cref="ICollaborationRepositoryWriter"/>.
/// </summary>
internal sealed class CollaborationRepository : ICollaborationRepository
{
    /// <summary>
    /// Receives the three read operations. It is set only in the constructor, after the null check.
    /// </summary>
    private readonly ICollaborationRepositoryReader _repositoryReader;
    private readonly ICollaborationRepositoryWriter _repositoryWriter;

    /// <summary>
    /// Создает фасад.
    /// </summary>
    /// <param name="repositoryReader">Чтение продукта и проекта из репозитория <c>eldeza</c>.</param>
    /// <param name="repositoryWriter">Запись модели обмена в репозиторий <c>eldeza</c>.</param>
    public CollaborationRepository(
        ICollaborationRepositoryReader repositoryReader,
        ICollaborationRepositoryWriter repositoryWriter)
    {
        // Both dependencies are checked before they are assigned, so no later call can reach a
        // null delegate.
        Guard.ThrowIf.Argument.IsNull(repositoryReader, nameof(repositoryReader));
        Guard.ThrowIf.Argument.IsNull(repositoryWriter, nameof(repositoryWriter));

        _repositoryReader = repositoryReader;
        _repositoryWriter = repositoryWriter;
    }

    /// <inheritdoc />
    public OperationResult<IEldezaReadSession> OpenReadSession(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        return _repositoryReader.OpenReadSession(location);
    }

    /// <inheritdoc />
    public OperationResult<List<EldezaLevelLocation>> GetLevels(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        return _repositoryReader.GetLevels(location);
    }

    /// <inheritdoc />
    public OperationResult<EldezaProductStructure> GetProductStructure(RepositoryLocation location, string productName)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        // Only null is rejected here. The reader's own check also rejects an empty product name.
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

        return _repositoryReader.GetProductStructure(location, productName);
    }

    /// <inheritdoc />
    public OperationResult<PublishResult> Publish(RepositoryLocation location, Stream serializedModel)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        // The stream goes to the writer as it is. It is neither read nor disposed here, so the
        // caller keeps ownership of it.
        Guard.ThrowIf.Argument.IsNull(serializedModel, nameof(serializedModel));

        return _repositoryWriter.Publish(location, serializedModel);
    }

    /// <inheritdoc />
    public OperationResult<PublishResult> Publish(RepositoryLocation location, IReadOnlyExchangeModel model)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        return _repositoryWriter.Publish(location, model);
    }

    /// <inheritdoc />
    public OperationResult<Unit> SyncRepository(RepositoryLocation location)
    {
        // Synchronization is a write-side operation, so it goes to the writer, not the reader.
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        return _repositoryWriter.SyncRepository(location);
    }
}
