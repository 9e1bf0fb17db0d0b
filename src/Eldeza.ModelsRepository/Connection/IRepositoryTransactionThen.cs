/*
 * Later step of the fluent chain: each Then takes another action and returns the same step type,
 * so calls can chain before Apply.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryTransactionThen<out TWriteAccess> : IRepositoryTransaction
    where TWriteAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
    IRepositoryTransactionThen<TWriteAccess> Then(Action<TWriteAccess> action);
}
