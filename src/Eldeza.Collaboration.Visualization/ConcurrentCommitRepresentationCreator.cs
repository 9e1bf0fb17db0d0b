/*
 * Builds one CommitRepresentation per call, after validating the reference arguments and checking
 * that the allBranches struct was initialized. The commit's context menu commands are produced by
 * the supplied provider from the same commit, branch and status, plus the whole commit collection
 * and branch map. The result is passed in as the representation's last argument. The branchId and
 * transactionsCount arguments are passed through unchecked.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Visualization;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCommitRepresentationCreator : IConcurrentCommitRepresentationCreator
{
    public CommitRepresentation Create(
        CommitId commitId,
        BranchId branchId,
        string message,
        string branchName,
        int transactionsCount,
        bool isCommitExpanded,
        CommitStatus commitStatus,
        CommitsCollection allCommitsCollection,
        ConstantDictionary<BranchId, Branch> allBranches,
        ICommitContextMenuCommandsProvider contextMenuCommandsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuCommandsProvider);
        // allBranches is a struct and cannot be null, so its IsValid flag is checked instead of a
        // null check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(allBranches.IsValid);
        Guard.ThrowIf.Argument.IsNull(commitId);
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(branchName);
        Guard.ThrowIf.Argument.IsNull(allCommitsCollection);

        return new CommitRepresentation(commitId, branchId, message, branchName, transactionsCount, isCommitExpanded,
            commitStatus,
            contextMenuCommandsProvider.Create(commitId, branchId, branchName, commitStatus, allCommitsCollection,
                allBranches));
    }
}
