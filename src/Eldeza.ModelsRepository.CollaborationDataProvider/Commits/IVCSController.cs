using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.Commits
{
    /// <summary>
    /// Makes, merges and strips the project's commits and tells how to move between them.
    /// </summary>
    internal interface IVCSController
    {
        /// <summary>
        /// Makes a commit of the transactions on the parent (and the second parent, for a merge) in the branch.
        /// </summary>
        CommitId Commit(string message, IEnumerable<TransactionId> transactionIds, CommitId parentId, BranchId branchId,
            CommitId? secondParentId);

        CheckoutInfo Checkout(CommitId currentCommitId, CommitId targetCommitId);

        bool CanMerge(CommitId currentCommitId, CommitId commitToMerge, out TransactionsMergeFailureReason failureReason);

        /// <summary>
        /// Makes a merge commit on the current one that holds the other's transactions since their common ancestor.
        /// </summary>
        TransactionsMergeResult Merge(CommitId currentCommitId, CommitId commitToMerge);

        void Strip(ReadOnlySet<CommitId> commitIds);

        /// <summary>
        /// Adds commits made elsewhere, under their own ids, parents first.
        /// </summary>
        void PutCommits(IEnumerable<Commit> commits);
    }
}
