/*
 * Disposable read connection to version control. It reads the current commit, commits, server
 * commit ids, branches and local uncommitted transactions, and tells whether committing or
 * amending is allowed and whether a server is attached.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.Connection;

public interface IVCSReadConnection : IDisposable
{
    CommitId GetCurrentCommitId();
    ConstantList<Commit> GetCommits();
    Commit GetCommit(CommitId id);
    ReadOnlySet<CommitId> GetServerCommitIds();
    ConstantList<Transaction> LocalUncommittedChanges();
    ConstantList<Branch> GetBranches();
    Branch GetBranch(BranchId id);
    bool CanCommitToCurrentBranch();
    bool CanAmendCurrentCommit();
    bool CanAmendCurrentCommitInNewBranch();
    bool IsAttachedToServer();
    /// <summary>
    /// Gives the project configuration of the server currently in use.
    /// </summary>
    public ICollaborationProjectConfiguration GetCurrentServerConfiguration();
}
