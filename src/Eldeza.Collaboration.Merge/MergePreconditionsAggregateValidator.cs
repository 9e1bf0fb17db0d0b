/*
 * Runs every registered precondition checker in three passes: on the current local commit, then
 * with the other commit checked out, and finally over what they recorded in the shared
 * notifications builder. The repository must sit on the local commit with an empty undo stack.
 * Events are skipped from before the checkout to the end, and the local commit is checked out
 * again even if a checker throws.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MergePreconditionsAggregateValidator : IMergePreconditionsAggregateValidator
{
    private readonly IReadOnlyList<IMergePreconditionValidator> _preconditionCheckers;

    public MergePreconditionsAggregateValidator(IReadOnlyList<IMergePreconditionValidator> preconditionCheckers)
    {
        Guard.ThrowIf.Argument.IsNull(preconditionCheckers);

        _preconditionCheckers = preconditionCheckers;
    }

    public MergeInitializationNotifications Validate(CommitId localCommit, CommitId otherCommit, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(localCommit);
        Guard.ThrowIf.Argument.IsNull(otherCommit);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        var notificationsBuilder = new MergeInitializationNotificationsBuilder();

        var dataReadAccess = repositoryAccess.DataAccess.ReadAccess();
        Guard.ThrowIf.Precondition.Failed(dataReadAccess.GetCurrentCommitId().Equals(localCommit), "Current commit is not equal to localCommit");
        // Uncommitted changes make the call throw rather than produce a notification.
        Guard.ThrowIf.Precondition.Failed(dataReadAccess.UndoStackCount == 0, "Repository has uncommited changes");

        var repositoryReadAccess = repositoryAccess.RepositoryAccess.ReadAccess;

        foreach (var checker in _preconditionCheckers.ToReadOnly())
        {
            checker.ExamineLocalCommit(repositoryReadAccess, notificationsBuilder);
        }

        // Disposed at method end, so events stay skipped for both checkouts and the final pass.
        using var _ = repositoryAccess.EventPublisherController.SkipEvents();

        var dataWriteAccess = repositoryAccess.DataAccess.WriteAccess();
        try
        {
            dataWriteAccess.Checkout(otherCommit);
            foreach (var checker in _preconditionCheckers.ToReadOnly())
            {
                checker.ExamineOtherCommit(repositoryReadAccess, notificationsBuilder);
            }
        }
        finally
        {
            // Runs even when a checker throws, leaving the repository on the local commit that
            // StartMerge relies on afterwards.
            dataWriteAccess.Checkout(localCommit);
        }

        // The final pass sees findings from both commits in one builder, so checkers can compare
        // them.
        foreach (var checker in _preconditionCheckers.ToReadOnly())
        {
            checker.ExamineCollectedInfo(notificationsBuilder);
        }

        return notificationsBuilder.Build();
    }
}
