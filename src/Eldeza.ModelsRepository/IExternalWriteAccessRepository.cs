/*
 * External repository that runs write transactions with transaction info and exposes its project
 * location.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.ModelsRepository;

public interface IExternalWriteAccessRepository : IExternalRepository
{
    IProjectLocation ProjectLocation { get; }
    /// <summary>
    /// Unlike IConcurrentRepository, this interface has no overload that returns a transaction
    /// number.
    /// </summary>
    bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo);
}
