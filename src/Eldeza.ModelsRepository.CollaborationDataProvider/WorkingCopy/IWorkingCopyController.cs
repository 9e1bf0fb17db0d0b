/*
 * Contract that ties a RepositoryWorkingCopy to version control. It tracks the current commit id
 * and saves local changes. It can commit or amend, either on the current branch or in a new one.
 * It checks out, strips and merges commits, renames branches, and pushes or pulls asynchronously.
 * The server configuration can be read and replaced.
 */
#region Using directives

using System.Threading;
using System.Threading.Tasks;

using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProviderAccess;

using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#endregion

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    internal interface IWorkingCopyController
    {
        RepositoryWorkingCopy RepositoryWorkingCopy { get; }

        CommitId CurrentCommitId { get; }

        bool AttachedToServer { get; }

        void SaveLocalChanges();

        CommitId Commit(string message);

        CommitId CommitInNewBranch(string message, string branchName);

        CommitId AmendCurrentCommit(string message);

        CommitId AmendCurrentCommitInNewBranch(string message, string branchName);

        void Checkout(CommitId targetCommitId);

        StripResult TryStrip(CommitId strippedCommitId);

        /// <summary>
        /// Reports through its out parameter why a merge of the given commit is not possible,
        /// alongside the boolean result.
        /// </summary>
        bool CanMerge(CommitId commitToMergeInLocal, out TransactionsMergeFailureReason failureReason);

        TransactionsMergeResult Merge(CommitId commitToMergeInLocal);

        /// <summary>
        /// These three checks pair with Commit, AmendCurrentCommit and
        /// AmendCurrentCommitInNewBranch.
        /// </summary>
        bool CanCommitToCurrentBranch();

        bool CanAmendCurrentCommit();

        bool CanAmendCurrentCommitInNewBranch();

        /// <summary>
        /// Each push method and PullAsync takes a CancellationToken and returns a Task rather than
        /// blocking.
        /// </summary>
        Task PushAllAsync(CancellationToken cancellationToken);

        Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);

        Task PullAsync(CancellationToken cancellationToken);

        void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration);

        void RenameBranch(BranchId id, string newName);

        ICollaborationProjectConfiguration GetCurrentServerConfiguration();

        ReadOnlySet<CommitId> GetServerCommitIds();
    }
}
