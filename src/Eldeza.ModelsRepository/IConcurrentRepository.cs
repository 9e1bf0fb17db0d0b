/*
 * Entry point to the repository. It opens read and transactional connections, with caching on by
 * default, and runs write, undo-redo and merge transactions, each reporting through a bool whether
 * it ran. It inherits the version control operations and raises RepositoryCorrupted.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository;

public interface IConcurrentRepository : IConcurrentVCSRepository
{
    IRepositoryReadConnection ReadConnection(bool enableCaching = true);
    IRepositoryTransactionalReadConnection TransactionalConnection(bool enableCaching = true);
    bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction,
        TransactionInfo transactionInfo);
    /// <summary>
    /// This overload also returns the number of the executed transaction.
    /// </summary>
    bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction,
        TransactionInfo transactionInfo, out int transactionNumber);
    bool TryExecuteUndoRedoTransaction(Action<AtomicUndoRedoConnection> atomicTransaction);
    bool TryExecuteMergeTransaction(Action<MergeConnection> transaction);
    event EventHandler RepositoryCorrupted;
}
