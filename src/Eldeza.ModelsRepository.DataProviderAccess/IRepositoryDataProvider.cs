using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// The repository's data provider: the stored model of one project, its version control and its
/// events, read and written under <see cref="RwLock"/>.
/// </summary>
public interface IRepositoryDataProvider
{
    /// <summary>
    /// Schema of the value types the model's fields hold.
    /// </summary>
    IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

    /// <summary>
    /// Schema of the model's data types and their fields.
    /// </summary>
    IConcurrentRepositoryDataSchema DataSchema { get; }

    /// <summary>
    /// Where the project's data is stored.
    /// </summary>
    IProjectLocation ProjectLocation { get; }

    /// <summary>
    /// Lock taken by connections: readers share it, one writer holds it for a transaction.
    /// </summary>
    IRepositoryReaderWriterLock RwLock { get; }

    /// <summary>
    /// Adds and removes the reactors told of the provider's changes.
    /// </summary>
    IRepositoryEventReactorController EventReactorController { get; }

    /// <summary>
    /// Collects or skips the provider's events for a while.
    /// </summary>
    IRepositoryEventPublisherController EventPublisherController { get; }

    /// <summary>
    /// The values the model holds while the project is open and never stores; connections read and write them.
    /// </summary>
    ITransientModel TransientModel { get; }

    /// <summary>
    /// Whether a failed transaction left the data in a state that can no longer be trusted.
    /// </summary>
    bool IsRepositoryCorrupted();

    /// <summary>
    /// Read access to the data; callers hold <see cref="RwLock"/>.
    /// </summary>
    IDataProviderReadAccess GetReadAccess();

    /// <summary>
    /// Write access to the data; callers hold the write lock of <see cref="RwLock"/>.
    /// </summary>
    IDataProviderWriteAccess GetWriteAccess();
}
