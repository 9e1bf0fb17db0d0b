/*
 * Runs one merge at a time. StartMerge validates, creates a merge commit and opens a session.
 * After that, each session call (conflict queries, resolutions, undo, partial rollback) first
 * checks the session id and that the repository still sits on the merge commit. Repository events
 * raised from session start onward are held in a collecting controller kept in a field. A
 * successful TryFinishMerge amends the merge commit and publishes those events. A failure inside
 * any session call rolls the whole session back (local commit checked out, merge commit stripped,
 * events dropped) before rethrowing.
 */
using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Localization;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.Merge;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Scaffolding;
using Resources = Eldeza.ModelsRepository.CollaborationDataProvider.Resources.Strings;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MergeController : Disposable, IMergeController
{
    private readonly IMergePreconditionsAggregateValidator _preconditionsValidator;
    private readonly IMergeSessionIdGenerator _sessionIdGenerator;
    private readonly IMergeSessionManager _sessionManager;
    /// <summary>
    /// Turns the reason reported by CanMerge into the text of the single error notification
    /// returned on that failure.
    /// </summary>
    private readonly ConcurrentLocalizedEnumConverter<TransactionsMergeFailureReason> _transactionsMergeFailureReasonToStringConverter = new();
    /// <summary>
    /// Non-null only while a merge is in progress: set in StartMerge after validation passes,
    /// cleared by the publish or drop helpers, and required to be null on dispose.
    /// </summary>
    private IRepositoryEventPublisherCollectingEventsController? _collectEventsController;
        
    public MergeController(IMergePreconditionsAggregateValidator preconditionsValidator, IMergeSessionIdGenerator sessionIdGenerator, IMergeSessionManager sessionManager)
    {
        Guard.ThrowIf.Argument.IsNull(preconditionsValidator);
        Guard.ThrowIf.Argument.IsNull(sessionIdGenerator);
        Guard.ThrowIf.Argument.IsNull(sessionManager);

        _preconditionsValidator = preconditionsValidator;
        _sessionIdGenerator = sessionIdGenerator;
        _sessionManager = sessionManager;
    }

    public MergeInitializationResult StartMerge(CommitId commitId, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Argument.IsNull(commitId);

        // Only one session may exist; a second StartMerge before finish or rollback throws here.
        Guard.ThrowIf.Precondition.Failed(_sessionManager.HasActiveSession is false, "Another session is active");

        var dataReadAccess = repositoryAccess.DataAccess.ReadAccess();

        // A failure here returns a result with one error notification and leaves the repository
        // and event collection untouched.
        if (dataReadAccess.CanMerge(commitId, out var transactionsMergeFailureReason) is false)
        {
            return MergeInitializationResult.Failed(MergeInitializationNotificationsBuilder.Build(
                _transactionsMergeFailureReasonToStringConverter.Convert(transactionsMergeFailureReason),
                MergeNotificationLevel.Error));
        }

        // Captured before merging so every rollback path can check it out again; the validator
        // also requires it to still be current.
        var localCommit = dataReadAccess.GetCurrentCommitId();

        var notifications = _preconditionsValidator.Validate(
            localCommit,
            commitId,
            repositoryAccess);
        // Errors stop the merge before anything is changed; notifications without errors are
        // handed back in the success result.
        if (notifications.ContainsErrors)
        {
            return MergeInitializationResult.Failed(notifications);
        }

        // Collection starts only after validation, so the early returns above have nothing to
        // drop; from here every exit must either publish or drop these events.
        _collectEventsController = repositoryAccess.EventPublisherController.CollectEvents();

        // Stays null until the configuration is built; HandleSessionCreationException uses null to
        // skip the checkout and strip.
        MergeSessionConfiguration? sessionConfiguration = null;
        var dataWriteAccess = repositoryAccess.DataAccess.WriteAccess();
        try
        {
            var mergeData = dataWriteAccess
                .Merge(commitId);

            var mergedOperations = new MergedOperations(mergeData.MergedTransactions);

            sessionConfiguration = new MergeSessionConfiguration(
                _sessionIdGenerator.Generate(),
                localCommit,
                mergeData.MergeCommitId,
                mergedOperations);

            _sessionManager.StartNewSession(sessionConfiguration.Value);
        }
        catch (Exception exception)
        {
            // If this returns normally, the original exception is rethrown below; if stripping
            // fails, it throws an AggregateException instead.
            HandleSessionCreationException(exception, sessionConfiguration, dataWriteAccess);

            throw;
        }

        return MergeInitializationResult.Succeed(_sessionManager.Session.Id, notifications);
    }

    public bool TryGetUnresolvedConflicts(MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess, out MergeConflictsOfSameCategory conflicts)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        try
        {
            // Looking for conflicts may advance the session to its next state; any exception rolls
            // the whole merge back, so afterwards this session id is no longer active.
            return _sessionManager.Session.TryGetUnresolvedConflicts(repositoryAccess.ReadAccess, out conflicts);
        }
        catch
        {
            RollbackAndDisposeSession(repositoryAccess);

            throw;
        }
    }

    public void ResolveConflict(MergeSessionId sessionId, MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        try
        {
            _sessionManager.Session.ResolveConflict(conflictId, resolutionData, repositoryAccess);
        }
        catch
        {
            RollbackAndDisposeSession(repositoryAccess);

            throw;
        }
    }

    public void UndoResolutionsInCurrentConflictsPack(MergeSessionId sessionId, int count, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        try
        {
            _sessionManager.Session.UndoResolutionsInCurrentConflictsPack(count, repositoryAccess);
        }
        catch
        {
            RollbackAndDisposeSession(repositoryAccess);

            throw;
        }
    }

    public bool TryFinishMerge(MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        try
        {
            var finished = _sessionManager.Session.TryFinishMerge(repositoryAccess.ReadAccess);
            // False means conflicts remain, so the session stays open and nothing is committed.
            if (finished is false)
            {
                return false;
            }

            // The merge commit is amended with the localized merge message, then the session ends
            // and the collected events are published.
            var mergeCommitMessage = Resources.Merge;
            repositoryAccess.DataAccess
                .WriteAccess()
                .AmendCurrentCommit(mergeCommitMessage);

            _sessionManager.EndSession();
            PublishEventsAndDisposeEventsController();
            return true;
        }
        catch when (_sessionManager.HasActiveSession)
        {
            RollbackAndDisposeSession(repositoryAccess);

            throw;
        }
    }

    public void Rollback(MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        RollbackAndDisposeSession(repositoryAccess);
    }

    public void RollbackTo(MergeSessionId sessionId, ConstantSet<MergeConflictId> conflictsPack, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        ThrowIfInvalidSessionOrCommit(sessionId, repositoryAccess);

        try
        {
            // Undoes work back to the given conflicts pack while the session stays open; only a
            // failure ends it.
            _sessionManager.Session.RollbackTo(conflictsPack, repositoryAccess.DataAccess.WriteAccess());
        }
        catch
        {
            RollbackAndDisposeSession(repositoryAccess);

            throw;
        }
    }

    /// <summary>
    /// Order matters: the session states undo their changes first, then the local commit is checked
    /// out so the merge commit is no longer current and can be stripped. The session is ended and
    /// the events dropped before the strip result is asserted, so this cleanup completes even when
    /// the strip fails and the postcondition throws.
    /// </summary>
    private void RollbackAndDisposeSession(IMergeRepositoryWriteAccess repositoryAccess)
    {
        var session = _sessionManager.Session;
        var localCommit = session.SessionConfiguration.LocalCommit;
        var mergeCommit = session.SessionConfiguration.MergeCommit;

        var dataWriteAccess = repositoryAccess.DataAccess.WriteAccess();
        session.Rollback(dataWriteAccess);

        dataWriteAccess.Checkout(localCommit);

        var stripResult = dataWriteAccess.TryStrip(mergeCommit);

        _sessionManager.EndSession();
        DropEventsAndDisposeEventsController();

        Guard.ThrowIf.Postcondition.Failed(
            stripResult == StripResult.Success,
            $"MergeSession {session.Id}: rollback failed. Can not strip merge commit: {stripResult}.");
    }

    /// <summary>
    /// Each session call needs an active session, a matching id and the repository still on the
    /// merge commit; otherwise it throws before the session is touched.
    /// </summary>
    private void ThrowIfInvalidSessionOrCommit(MergeSessionId expectedSessionId, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Precondition.Failed(_sessionManager.HasActiveSession, "No active session");
        var session = _sessionManager.Session;
        Guard.ThrowIf.Precondition.Failed(session.Id.Equals(expectedSessionId), $"Session {expectedSessionId} is not active");
        ThrowIfUnexpectedCurrentCommitId(repositoryAccess, session.SessionConfiguration.MergeCommit);
    }

    private static void ThrowIfUnexpectedCurrentCommitId(IMergeRepositoryWriteAccess repositoryAccess, CommitId expectedCommitId)
    {
        var commitId = repositoryAccess.DataAccess
            .ReadAccess()
            .GetCurrentCommitId();

        Guard.ThrowIf.Precondition.Failed(commitId.Equals(expectedCommitId), $"Current commit is {commitId}, but {expectedCommitId} expected");
    }

    /// <summary>
    /// With no configuration, it throws the original exception itself. Otherwise it returns to the
    /// local commit and strips the merge commit, throwing an AggregateException of both errors if
    /// the strip fails. The finally drops the collected events on every path, so the field is null
    /// again whichever exception escapes.
    /// </summary>
    private void HandleSessionCreationException(
        Exception sessionCreationException,
        MergeSessionConfiguration? sessionConfiguration,
        IDataProviderWriteAccess dataWriteAccess)
    {
        try
        {
            if (sessionConfiguration is null)
            {
                throw sessionCreationException;
            }

            dataWriteAccess.Checkout(sessionConfiguration.Value.LocalCommit);

            var stripResult = dataWriteAccess.TryStrip(sessionConfiguration.Value.MergeCommit);
            if (stripResult != StripResult.Success)
            {
                var stripException = new Exception("Can not strip merge commit");
                throw new AggregateException(sessionCreationException, stripException);
            }
        }
        finally
        {
            DropEventsAndDisposeEventsController();
        }
    }

    /// <summary>
    /// Both helpers throw if no collection is active, and both leave the field null so a later
    /// StartMerge can set it again.
    /// </summary>
    private void DropEventsAndDisposeEventsController()
    {
        Guard.ThrowIf.Field.IsNull(_collectEventsController);

        _collectEventsController.DropCollectedEvents();
        _collectEventsController.Dispose();
        _collectEventsController = null;
    }

    private void PublishEventsAndDisposeEventsController()
    {
        Guard.ThrowIf.Field.IsNull(_collectEventsController);

        _collectEventsController.PublishCollectedEvents();
        _collectEventsController.Dispose();
        _collectEventsController = null;
    }

    /// <summary>
    /// Only asserts that every merge was finished or rolled back; disposing does not roll anything
    /// back itself.
    /// </summary>
    protected override void FreeManagedResources()
    {
        Guard.ThrowIf.Precondition.Failed(_sessionManager.HasActiveSession is false, "Merge session was not ended before dispose of merge controller");
        Guard.ThrowIf.Precondition.Failed(_collectEventsController is null, "_collectEventsController is not null on merge controller dispose");
    }
}
