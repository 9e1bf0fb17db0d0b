/*
 * Reports whether writers are waiting and whether the repository is about to close.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryConnectionInterruptable
{
    bool HasPendingWriters { get; }
    bool RepositoryToBeClosed { get; }
}
