/*
 * Keeps a local on-disk working copy of a collaboration project in step with its server. Prepare
 * creates the repository file if it is absent, sets or checks its server configuration, pulls, and
 * checks out the last commit of the requested branch. CommitAndPush commits the working copy on
 * that branch and pushes it. ExecuteWithRetry wraps such work so that any exception on the first
 * attempt deletes the whole cache directory and runs the action once more from scratch. Each step
 * opens its own repository instance from the cached file path and disposes it, except the one
 * Prepare hands back to its caller.
 */
using Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository;
using System.ComponentModel;
using Eldeza.Api.Repository.VCS;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Api.CollaborationRepository.Collaboration;

internal sealed class CollaborationRepositoryWorkspace : ICollaborationRepositoryWorkspace
{
    private readonly IApiConcurrentRepositoryFactoryProxy _repositoryFactoryProxy;
    private readonly IApiRepositoryVcsControllerFactoryProxy _vcsControllerFactoryProxy;
    /// <summary>
    /// Maps a project name to its cache directory and to the repository file inside it; Prepare,
    /// Open, CommitAndPush and the retry cleanup all rely on this same mapping.
    /// </summary>
    private readonly IRepositoryCachePathProvider _pathProvider;
    private readonly IRepositoryFileSystem _fileSystem;
    private readonly ICollaborationLogger _logger;

    public CollaborationRepositoryWorkspace(
        IApiConcurrentRepositoryFactoryProxy repositoryFactory,
        IApiRepositoryVcsControllerFactoryProxy vcsControllerFactory,
        IRepositoryCachePathProvider pathProvider,
        IRepositoryFileSystem fileSystem,
        ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(vcsControllerFactory);
        Guard.ThrowIf.Argument.IsNull(repositoryFactory);
        Guard.ThrowIf.Argument.IsNull(pathProvider);
        Guard.ThrowIf.Argument.IsNull(fileSystem);
        Guard.ThrowIf.Argument.IsNull(logger);
        _repositoryFactoryProxy = repositoryFactory;
        _vcsControllerFactoryProxy = vcsControllerFactory;
        _pathProvider = pathProvider;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <summary>
    /// Runs the action at most twice. If the first attempt throws, its log is dropped and a fresh
    /// log records a warning with the failure message; then the cache directory is deleted and the
    /// action runs again. Example: a pull fails because the cached file is damaged; the directory
    /// is deleted, so the second Prepare finds no file and builds a new repository. A second
    /// failure, or a failure of the cleanup itself, is not rethrown but returned as a result
    /// carrying the exception and the retry log.
    /// </summary>
    public OperationResult<T> ExecuteWithRetry<T>(string projectName, Func<OperationDiagnosticLog, T> action)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(projectName);
        Guard.ThrowIf.Argument.IsNull(action);

        // Diagnostics of a successful first attempt become the result's diagnostics; nothing from
        // this log survives a failure.
        OperationDiagnosticLog firstAttemptLog = new OperationDiagnosticLog();
        try
        {
            T result = action.Invoke(firstAttemptLog);
            return firstAttemptLog.ToOperationResult(result);
        }
        catch (Exception firstFailure)
        {
            // A fresh log for the retry, so the returned result holds only the warning below and
            // the second attempt's messages.
            OperationDiagnosticLog retryLog = new OperationDiagnosticLog();
            Log(
                retryLog,
                OutputLevel.Warning,
                Resources.Messages.FirstAttemptFailedRetrying(firstFailure.Message));

            try
            {
                // Deletes the whole cache directory before re-running; if deletion throws, the
                // catch below turns it into a failed result and the action is not run again.
                CleanupRepository(projectName);
                T retryResult = action.Invoke(retryLog);
                return retryLog.ToOperationResult(retryResult);
            }
            catch (Exception retryFailure)
            {
                LogException(retryLog, retryFailure);
                // The value is default(T), null for reference types, with the exception attached
                // to the result.
                return retryLog.ToOperationResult<T>(default, retryFailure);
            }
        }
    }

    /// <summary>
    /// Adapts an action without a result onto the generic overload by returning Unit.Value, so
    /// retry and cleanup behave the same for both overloads.
    /// </summary>
    public OperationResult<Unit> ExecuteWithRetry(string projectName, Action<OperationDiagnosticLog> action)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(projectName);
        Guard.ThrowIf.Argument.IsNull(action);

        return ExecuteWithRetry<Unit>(
            projectName,
            diagnostics =>
            {
                action.Invoke(diagnostics);
                
                return Unit.Value;
            });
    }

    /// <summary>
    /// Brings the cached working copy up to date and returns it open on the last commit of
    /// location.BranchName; the caller owns the returned repository and must dispose it. The order
    /// is fixed: a new file must exist with its server configuration before the pull can run, and
    /// the checkout follows the pull so it sees the pulled commits. Any failure is thrown as an
    /// exception, which ExecuteWithRetry turns into one retry on a cleared cache.
    /// </summary>
    public IConcurrentRepository Prepare(
        RepositoryLocation location,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        string projectFilePath = _pathProvider.GetRepositoryFilePath(location.ProjectName);
        // Existence is judged by the repository file, not the directory, so a directory left
        // without the file is treated as a new repository.
        bool isExistingRepo = _fileSystem.RepositoryExists(projectFilePath);

        Log(operationDiagnosticLog, OutputLevel.Info,
            isExistingRepo
                ? Resources.Messages.OpeningExistingRepository(projectFilePath)
                : Resources.Messages.CreatingNewRepository(projectFilePath));

        if (!isExistingRepo)
        {
            InitializeNewRepository(location.ServerUrl, location.ProjectName, operationDiagnosticLog, projectFilePath);
        }

        // The flag decides whether the stored server configuration is checked against the
        // location; a just-created repository skips the check because its configuration was set in
        // the step above.
        PullRepository(isExistingRepo, location.ServerUrl, location.ProjectName, operationDiagnosticLog, projectFilePath);

        return OpenAndCheckout(location.BranchName, operationDiagnosticLog, projectFilePath);
    }

    /// <summary>
    /// Opens the cached repository file as it stands, with no pull, checkout or existence check;
    /// the caller disposes it.
    /// </summary>
    public IConcurrentRepository Open(string projectName)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(projectName);
        string projectFilePath = _pathProvider.GetRepositoryFilePath(projectName);
        return OpenRepository(projectFilePath);
    }

    /// <summary>
    /// Commits whatever is in the working copy and pushes all changes; every refusal is an
    /// InvalidOperationException. The working copy must already be on the branch named by the
    /// location, as it is after Prepare, because the commit is created on the current branch and
    /// not on a named one.
    /// </summary>
    [Localizable(false)]
    public void CommitAndPush(RepositoryLocation location, OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        string branchName = location.BranchName;
        string projectFilePath = _pathProvider.GetRepositoryFilePath(location.ProjectName);

        using IConcurrentRepository repository = OpenRepository(projectFilePath);

        IApiRepositoryVcsController vcsController = _vcsControllerFactoryProxy.Create(repository);
        // Local time in the invariant format yyyy-MM-dd HH:mm:ss, so the message does not depend
        // on the current culture.
        string commitMessage = FormattableString.Invariant($"Imported {DateTime.Now:yyyy-MM-dd HH:mm:ss}");

        // The read connection is used only to find the current commit's branch, and it is closed
        // before the commit and push run through the controller.
        using (IVCSReadConnection connection = ((IConcurrentVCSRepository)repository).VCSReadConnection())
        {
            CommitId currentCommitId = connection.GetCurrentCommitId();
            Commit currentCommit = connection.GetCommit(currentCommitId);
            Branch currentBranch = connection.GetBranch(currentCommit.BranchId);
            // Case-insensitive, the same comparison CheckoutBranch uses to find the branch.
            if (!string.Equals(currentBranch.BranchName, branchName, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new InvalidOperationException(Resources.Refusals.CurrentBranchMismatch(currentBranch.BranchName, branchName));
            }
        }

        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.CreatingCommitOnCurrentBranch(branchName));
        if (!vcsController.CreateCommit(commitMessage))
        {
            throw new InvalidOperationException(Resources.Refusals.CommitCreationFailed);
        }

        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.PushingChanges);
        // Success needs both the boolean return and the command result to report it.
        if (!vcsController.PushAll(out VcsCommandResult pushResult) || !pushResult.IsSuccessful)
        {
            throw new InvalidOperationException(Resources.Refusals.PushFailed(pushResult.ErrorMessage));
        }

        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.PushCompletedSuccessfully);
    }
    
    /// <summary>
    /// Sends one message to both the per-operation diagnostic log and the host logger, mapping
    /// Info, Warning and Error to Information, Warning and Error; a level not handled by the switch
    /// reaches only the diagnostic log.
    /// </summary>
    private void Log(OperationDiagnosticLog operationDiagnosticLog, OutputLevel level, string message)
    {
        operationDiagnosticLog.Report(message, level);
        switch (level)
        {
            case OutputLevel.Info:
                _logger.Log(CollaborationLogLevel.Information, "{Message}", message);
                break;
            case OutputLevel.Warning:
                _logger.Log(CollaborationLogLevel.Warning, "{Message}", message);
                break;
            case OutputLevel.Error:
                _logger.Log(CollaborationLogLevel.Error, "{Message}", message);
                break;
        }
    }
    
    /// <summary>
    /// The diagnostic log gets only the message, while the host logger receives the whole
    /// exception.
    /// </summary>
    private void LogException(OperationDiagnosticLog operationDiagnosticLog, Exception ex)
    {
        // Log error to diagnostics
        operationDiagnosticLog.Report(ex.Message, OutputLevel.Error);
        
        _logger.Log(CollaborationLogLevel.Error, ex, "Operation failed");
    }

    /// <summary>
    /// Creates an empty repository file and stores the server URL and project name in it; the
    /// instance is disposed on return, so PullRepository reopens the file.
    /// </summary>
    private void InitializeNewRepository(
        string serverUrl,
        string projectName,
        OperationDiagnosticLog operationDiagnosticLog,
        string projectFilePath)
    {
        // The cache folder may be missing (first run, or deleted by the cleanup before a retry): the new
        // repository's files are created in it.
        Directory.CreateDirectory(Path.GetDirectoryName(projectFilePath)!);
        using IConcurrentRepository repository = _repositoryFactoryProxy.OpenNewRepository(new ProjectLocation(projectFilePath));

        IApiRepositoryVcsController vcsController = _vcsControllerFactoryProxy.Create(repository);
        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.SettingServerConfiguration(serverUrl, projectName));
        if (!vcsController.SetServerConfiguration(false, serverUrl, projectName))
        {
            throw new InvalidOperationException(Resources.Refusals.ServerConfigurationSetFailed);
        }
    }

    /// <summary>
    /// Pulls from the server into the cached file through a short-lived instance. For an existing
    /// repository the stored configuration must first match the location, so a cache filled from
    /// another server or project is refused rather than pulled into.
    /// </summary>
    private void PullRepository(
        bool isExistingRepo,
        string serverUrl,
        string projectName,
        OperationDiagnosticLog operationDiagnosticLog,
        string projectFilePath)
    {
        using IConcurrentRepository repository = OpenRepository(projectFilePath);
        
        if (isExistingRepo)
        {
            ValidateServerConfiguration(repository, serverUrl, projectName);
        }
        
        IApiRepositoryVcsController vcsController = _vcsControllerFactoryProxy.Create(repository);
        
        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.ExecutingPull);
        // As with the push, both the return value and the command result must report success.
        if (!vcsController.Pull(out VcsCommandResult pullResult) || !pullResult.IsSuccessful)
        {
            throw new InvalidOperationException(Resources.Refusals.PullFailed(pullResult.ErrorMessage));
        }
    }

    /// <summary>
    /// Hands the open repository to the caller on success; on any failure it is disposed here and
    /// the exception rethrown, so Prepare never leaves an open instance behind.
    /// </summary>
    private IConcurrentRepository OpenAndCheckout(
        string branchName,
        OperationDiagnosticLog operationDiagnosticLog,
        string projectFilePath)
    {
        IConcurrentRepository repository = OpenRepository(projectFilePath);
        try
        {
            CheckoutBranch(repository, branchName, operationDiagnosticLog);
            return repository;
        }
        catch
        {
            repository.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Throws if the repository has no server configuration, or if its URL or remote project name
    /// differs from the expected values. The comparison ignores case, so a stored "ProjectA"
    /// matches an expected "projecta".
    /// </summary>
    private void ValidateServerConfiguration(
        IConcurrentRepository repository,
        string expectedUrl,
        string expectedProject)
    {
        using (IVCSReadConnection connection = ((IConcurrentVCSRepository)repository).VCSReadConnection())
        {
            ICollaborationProjectConfiguration config = connection.GetCurrentServerConfiguration();
            if (config is null)
            {
                throw new InvalidOperationException(Resources.Refusals.ServerConfigurationMissing);
            }

            if (!string.Equals(config.ServerUrl, expectedUrl, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(config.RemoteProjectName, expectedProject, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new InvalidOperationException(Resources.Refusals.ServerConfigurationMismatch(
                    expectedUrl,
                    expectedProject,
                    config.ServerUrl,
                    config.RemoteProjectName));
            }
        }
    }

    /// <summary>
    /// Moves the working copy to the last commit of the named branch. The branch is the first one
    /// whose name matches case-insensitively, and the commit is the last one belonging to it in the
    /// order GetCommits returns. A missing branch or a branch without commits throws. The id is
    /// copied out of the using block, so the read connection is closed before the controller checks
    /// out.
    /// </summary>
    private void CheckoutBranch(
        IConcurrentRepository repository,
        string branchName,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        CommitId commitId;

        using (IVCSReadConnection connection = ((IConcurrentVCSRepository)repository).VCSReadConnection())
        {
            ConstantList<Branch> branches = connection.GetBranches();

            Branch targetBranch = branches.FirstOrDefault(b =>
                string.Equals(b.BranchName, branchName, StringComparison.InvariantCultureIgnoreCase));
            if (targetBranch is null)
            {
                throw new InvalidOperationException(Resources.Refusals.BranchNotFound(branchName));
            }

            Commit? lastCommit = connection
                .GetCommits()
                .LastOrDefault(c => c.BranchId.Equals(targetBranch.Id));
            if (lastCommit is null)
            {
                throw new InvalidOperationException(Resources.Refusals.BranchHasNoCommits(branchName));
            }

            commitId = lastCommit.Id;
        }

        Log(operationDiagnosticLog, OutputLevel.Info, Resources.Messages.CheckingOutCommitOnBranch(commitId, branchName));
        IApiRepositoryVcsController vcsController = _vcsControllerFactoryProxy.Create(repository);
        if (!vcsController.Checkout(commitId))
        {
            throw new InvalidOperationException(Resources.Refusals.CheckoutFailed(commitId));
        }
    }

    /// <summary>
    /// Deletes the whole cache directory of the project, not just the repository file, and logs a
    /// warning first. A failure is logged with the exception and rethrown, which ends the retry in
    /// ExecuteWithRetry.
    /// </summary>
    [Localizable(false)]
    private void CleanupRepository(string projectName)
    {
        string repositoryDirectory = _pathProvider.GetRepositoryDirectory(projectName);

        _logger.Log(
            CollaborationLogLevel.Warning,
            "Deleting repository cache at {Path}",
            repositoryDirectory);

        try
        {
            _fileSystem.DeleteRepositoryDirectory(repositoryDirectory);
        }
        catch (Exception ex)
        {
            _logger.Log(
                CollaborationLogLevel.Error,
                ex,
                "Failed to clean up repository directory at {Path}",
                repositoryDirectory);
            throw;
        }
    }

    /// <summary>
    /// Every open goes through the factory with a new ProjectLocation built from the file path.
    /// </summary>
    private IConcurrentRepository OpenRepository(string projectFilePath)
    {
        return _repositoryFactoryProxy.OpenRepository(new ProjectLocation(projectFilePath));
    }
}
