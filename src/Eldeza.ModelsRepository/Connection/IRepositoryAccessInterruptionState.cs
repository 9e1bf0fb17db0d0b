/*
 * Reports through InterruptionRequired whether the current access is asked to be interrupted.
 */
namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryAccessInterruptionState
{
    bool InterruptionRequired { get; }
}
