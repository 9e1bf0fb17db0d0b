/*
 * First step of a fluent transaction: Do takes an action on the write access and returns a Then
 * step, and either step can be applied.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryTransactionDo<out TWriteAccess> : IRepositoryTransaction
    where TWriteAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
    IRepositoryTransactionThen<TWriteAccess> Do(Action<TWriteAccess> action);
}
