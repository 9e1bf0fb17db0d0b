/*
 * Version control side of the repository. It opens a read connection and runs write transactions
 * on VCSWriteConnection, returning whether each ran; the repository is disposable.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository;

public interface IConcurrentVCSRepository : IDisposable
{
    IVCSReadConnection VCSReadConnection();
    bool TryExecuteVCSWriteTransaction(Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo);
}
