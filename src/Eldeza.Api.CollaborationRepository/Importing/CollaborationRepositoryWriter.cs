/*
 * Publishes an exchange model into a collaboration project. Inside the workspace's retry wrapper
 * it prepares the cached repository, imports the data, counts and post-processes the uncommitted
 * changes, and commits and pushes only when there was something to commit. The stream overload
 * makes its input rereadable, so a retried import starts again from the beginning. SyncRepository
 * runs only the prepare step. Each stage opens its own repository instance on the same cached
 * file.
 */
using Eldeza.Api.CollaborationRepository.Collaboration;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Api.CollaborationRepository.Importing;

internal sealed class CollaborationRepositoryWriter : ICollaborationRepositoryWriter
{
    private readonly ICollaborationRepositoryWorkspace _workspace;
    private readonly IExchangeModelToEldezaImporter _toEldezaImporter;
    private readonly IUncommittedChangesAnalyzer _uncommittedChangesAnalyzer;
    /// <summary>
    /// These run in list order on every publish, after the import and before any commit.
    /// </summary>
    private readonly ConstantList<IUncommittedChangesProcessor> _uncommittedChangesProcessors;
    private readonly ICollaborationLogger _logger;

    public CollaborationRepositoryWriter(
        ICollaborationRepositoryWorkspace workspace,
        IExchangeModelToEldezaImporter toEldezaImporter,
        IUncommittedChangesAnalyzer uncommittedChangesAnalyzer,
        ConstantList<IUncommittedChangesProcessor> uncommittedChangesProcessors,
        ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(workspace);
        Guard.ThrowIf.Argument.IsNull(toEldezaImporter);
        Guard.ThrowIf.Argument.IsNull(uncommittedChangesAnalyzer);
        // The list is checked for being initialized rather than for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(uncommittedChangesProcessors.IsValid);
        Guard.ThrowIf.Argument.IsNull(logger);
        _workspace = workspace;
        _toEldezaImporter = toEldezaImporter;
        _uncommittedChangesAnalyzer = uncommittedChangesAnalyzer;
        _uncommittedChangesProcessors = uncommittedChangesProcessors;
        _logger = logger;
    }

    /// <summary>
    /// Non-seekable input is copied once into a memory buffer so that both attempts can read it
    /// from the start; a seekable stream is read in place and left open for the caller. The buffer
    /// is disposed only after ExecuteWithRetry has returned, that is, after any retry.
    /// </summary>
    public OperationResult<PublishResult> Publish(
        RepositoryLocation location,
        Stream serializedModel)
    {
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(serializedModel);

        Stream processingStream = serializedModel;
        MemoryStream? bufferedStream = null;
        if (!serializedModel.CanSeek)
        {
            bufferedStream = new MemoryStream();
            serializedModel.CopyTo(bufferedStream);
            bufferedStream.Position = 0;
            processingStream = bufferedStream;
        }

        try
        {
            return Publish(location, repository =>
            {
                // Rewinds on every attempt, so a retry after a partial read starts at offset 0;
                // this also overrides any position the caller had set on a seekable stream.
                processingStream.Position = 0;
                return _toEldezaImporter.ImportFromStream(repository, processingStream);
            });
        }
        finally
        {
            bufferedStream?.Dispose();
        }
    }

    public OperationResult<PublishResult> Publish(
        RepositoryLocation location,
        IReadOnlyExchangeModel model)
    {
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(model);

        return Publish(location, repository => _toEldezaImporter.Import(repository, model));
    }

    /// <summary>
    /// Prepares the working copy and disposes it at once: a pull and checkout under the same retry
    /// and cache cleanup as Publish, with no import or commit.
    /// </summary>
    public OperationResult<Unit> SyncRepository(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location);

        return _workspace.ExecuteWithRetry(
            location.ProjectName,
            diagnostics =>
            {
                using IConcurrentRepository _ = _workspace.Prepare(location, diagnostics);
                // Sync только открывает и обновляет кэш, без импорта.
            });
    }

    /// <summary>
    /// Shared pipeline for both public Publish overloads. An exception anywhere in the import,
    /// processing, commit or push makes the workspace delete the cache and run the whole pipeline
    /// once more.
    /// </summary>
    private OperationResult<PublishResult> Publish(
        RepositoryLocation location,
        Func<IConcurrentRepository, OperationResult<Unit>> export)
    {
        return _workspace.ExecuteWithRetry(
            location.ProjectName,
            diagnostics =>
            {
                // An import that reports failure without an exception is not retried. The action
                // returns null, so nothing is committed, and the result carries the import
                // diagnostics.
                if (!TryImportIntoRepository(location, export, diagnostics))
                {
                    return null!;
                }

                return CommitAndPushIfNeeded(location, diagnostics);
            });
    }

    /// <summary>
    /// Imports into a freshly prepared working copy and disposes it afterwards. An exception
    /// carried in the import result is rethrown in a wrapper, so ExecuteWithRetry sees it and
    /// retries; otherwise the result's success flag is returned.
    /// </summary>
    private bool TryImportIntoRepository(
        RepositoryLocation location,
        Func<IConcurrentRepository, OperationResult<Unit>> export,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        using IConcurrentRepository repository = _workspace.Prepare(location, operationDiagnosticLog);

        OperationResult<Unit> migrationResult = export(repository);
        // Diagnostics are merged before the exception check, so they are kept even when the import
        // failed.
        operationDiagnosticLog.AddRange(migrationResult.Diagnostics);
        if (migrationResult.Exception is not null)
        {
            throw new InvalidOperationException(Resources.Refusals.ImportFailed, migrationResult.Exception);
        }

        return migrationResult.Succeeded;
    }

    /// <summary>
    /// Changes are counted before the processors run, so the count and the commit decision do not
    /// reflect anything the processors change. Example: 3 changes lead to CommitAndPush and Pushed
    /// with 3. With 0 changes the result is NothingToPush and no commit is made, although the
    /// processors still ran on the working copy.
    /// </summary>
    private PublishResult CommitAndPushIfNeeded(
        RepositoryLocation location,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        int uncommittedChangesCount;
        // This instance is disposed before CommitAndPush, which opens its own.
        using (IConcurrentRepository repository = _workspace.Open(location.ProjectName))
        {
            uncommittedChangesCount = _uncommittedChangesAnalyzer.CountUncommittedChanges(repository);
            ProcessUncommittedChanges(repository, operationDiagnosticLog);
        }

        if (uncommittedChangesCount == 0)
        {
            _logger.Log(CollaborationLogLevel.Information, "Нет изменений для коммита");
            return new PublishResult(PublishState.NothingToPush, uncommittedChangesCount);
        }

        _workspace.CommitAndPush(location, operationDiagnosticLog);
        return new PublishResult(PublishState.Pushed, uncommittedChangesCount);
    }

    private void ProcessUncommittedChanges(
        IConcurrentRepository repository,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        // Only each result's diagnostics are kept, and the loop continues whether or not a
        // processor succeeded.
        foreach (IUncommittedChangesProcessor processor in _uncommittedChangesProcessors)
        {
            OperationResult<Unit> result = processor.Process(repository);
            operationDiagnosticLog.AddRange(result.Diagnostics);
        }
    }
}
