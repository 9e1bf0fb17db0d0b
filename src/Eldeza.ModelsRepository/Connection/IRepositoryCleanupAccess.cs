/*
 * A single Cleanup operation, one of the two capabilities every transactional write access must
 * have.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryCleanupAccess
{
    void Cleanup();
}
