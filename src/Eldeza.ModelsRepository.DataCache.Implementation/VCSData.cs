/*
 * Holds one version-control snapshot in get-only properties. The VCS data controller fills it from
 * a single read connection and pushes it into the cache keyed by the server repository id. The
 * constructor rejects uninitialized collections and null references before it stores anything.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class VCSData : IVCSData
{
    /// <summary>
    /// Immutable snapshot of version-control state. The commit message and branch name must be
    /// non-null, and they are empty when there is no current commit. The commits argument is
    /// exposed as LocalCommits, and all collections must be initialized.
    /// </summary>
    public VCSData(ConstantList<Branch> branches,
                   ConstantList<Commit> commits,
                   ConstantSet<CommitId> serverCommitIds,
                   CommitId currentCommitId,
                   string currentCommitMessage,
                   ICollaborationProjectConfiguration configuration,
                   string currentBranchName,
                   bool canCommitToCurrentBranch,
                   bool canAmendCurrentCommit,
                   bool canAmendCurrentCommitInNewBranch,
                   bool isAttachedToServer)
    {
        // ConstantSet and ConstantList are structs, so a null check cannot catch a default value;
        // IsValid tells a built collection from a default one, and these guards reject the
        // default.
        Guard.ThrowIf.Argument.IsStructNotInitialized(serverCommitIds.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(commits.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(branches.IsValid);
        Guard.ThrowIf.Argument.IsNull(configuration);
        // Only null is rejected here; when there is no current commit, the controller passes
        // CommitId.EmptyId.
        Guard.ThrowIf.Argument.IsNull(currentCommitId);
        Guard.ThrowIf.Argument.IsNull(currentCommitMessage);
        Guard.ThrowIf.Argument.IsNull(currentBranchName);
        CanCommitToCurrentBranch = canCommitToCurrentBranch;
        CanAmendCurrentCommit = canAmendCurrentCommit;
        CanAmendCurrentCommitInNewBranch = canAmendCurrentCommitInNewBranch;
        Branches = branches;
        LocalCommits = commits;
        IsAttachedToServer = isAttachedToServer;
        Configuration = configuration;
        CurrentBranchName = currentBranchName;
        ServerCommitIds = serverCommitIds;
        CurrentCommitId = currentCommitId;
        CurrentCommitMessage = currentCommitMessage;
    }

    /// <summary>
    /// Every property is get-only and set once in the constructor, so a pushed snapshot keeps its
    /// values, and a new repository state needs a new VCSData.
    /// </summary>
    public bool CanCommitToCurrentBranch { get; }
    public bool CanAmendCurrentCommit { get; }
    public bool CanAmendCurrentCommitInNewBranch { get; }
    public ConstantList<Branch> Branches { get; }
    public ConstantList<Commit> LocalCommits { get; }
    public CommitId CurrentCommitId { get; }
    public string CurrentCommitMessage { get; }
    public string CurrentBranchName { get; }
    public bool IsAttachedToServer { get; }
    public ICollaborationProjectConfiguration Configuration { get; }
    /// <summary>
    /// Unlike Branches and LocalCommits, which are lists, the server commit ids are kept as a set;
    /// the controller converts them with ToConstantSet before constructing.
    /// </summary>
    public ConstantSet<CommitId> ServerCommitIds { get; }
}
