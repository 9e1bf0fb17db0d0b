using Eldeza.ModelsRepository;
using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Processes uncommitted repository model objects prior to committing them.
/// </summary>
public interface IUncommittedChangesProcessor
{
    /// <summary>
    /// Processes uncommitted model objects before the commit. The writer only collects the returned
    /// diagnostics.
    /// </summary>
    OperationResult<Unit> Process(IConcurrentRepository repository);
}
