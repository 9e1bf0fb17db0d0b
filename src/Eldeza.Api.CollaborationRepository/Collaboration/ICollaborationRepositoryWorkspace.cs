/*
 * Contract for the cached working copy of a collaboration project: retrying operations with cache
 * cleanup, preparing or opening the repository, and committing and pushing it.
 */
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Collaboration;

internal interface ICollaborationRepositoryWorkspace
{
    OperationResult<T> ExecuteWithRetry<T>(
        string projectName,
        Func<OperationDiagnosticLog, T> action);

    OperationResult<Unit> ExecuteWithRetry(
        string projectName,
        Action<OperationDiagnosticLog> action);

    IConcurrentRepository Prepare(RepositoryLocation location, OperationDiagnosticLog operationDiagnosticLog);

    IConcurrentRepository Open(string projectName);

    void CommitAndPush(RepositoryLocation location, OperationDiagnosticLog operationDiagnosticLog);
}
