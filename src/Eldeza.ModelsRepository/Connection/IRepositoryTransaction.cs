/*
 * A transaction that is applied with its info and reports Success, RepositoryIsBusy or Failed.
 */
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryTransaction
{
    RepositoryTransactionApplyStatus Apply(TransactionInfo transactionInfo);
}
