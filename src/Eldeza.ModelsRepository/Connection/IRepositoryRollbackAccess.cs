/*
 * A single Rollback operation, required together with Cleanup of every write access used in
 * transactions.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryRollbackAccess
{
    void Rollback();
}
