/*
 * Read connection that also starts transactions on RepositoryWriteAccess through the Do and Then
 * chain.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryTransactionalReadConnection : IRepositoryReadConnection
{
    IRepositoryTransactionDo<RepositoryWriteAccess> Transaction { get; }
}
