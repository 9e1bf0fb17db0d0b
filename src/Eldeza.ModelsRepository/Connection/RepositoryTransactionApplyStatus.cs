/*
 * Outcome of IRepositoryTransaction.Apply, which tells a busy repository apart from a failure.
 */
namespace Eldeza.ModelsRepository.Connection;

public enum RepositoryTransactionApplyStatus
{
    Success,
    RepositoryIsBusy,
    Failed
}
