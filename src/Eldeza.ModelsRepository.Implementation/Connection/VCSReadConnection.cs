/*
 * Passes version-control queries through to a repository connection that it receives at
 * construction and disposes along with itself. Every query asks the connection for a read access
 * at call time and returns that access's answer unchanged. No access object is kept between calls.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Scaffolding;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.ModelsRepository.Implementation.Connection;

/// <summary>
/// Read-only access to commits, branches and server state. Each call opens a new read access and
/// checks nothing for disposal.
/// </summary>
internal sealed class VCSReadConnection : Disposable, IVCSReadConnection
{
    /// <summary>
    /// The only state: it is set once in the constructor and used by every query and by disposal.
    /// </summary>
    private readonly IRepositoryConnection _connection;

    internal VCSReadConnection( IRepositoryConnection connection )
    {
        // A null connection is rejected here, so the queries below never check it themselves.
        Guard.ThrowIf.Argument.IsNull( connection, nameof( connection ) );

        _connection = connection;
    }

    public CommitId GetCurrentCommitId()
    {
        return _connection.ReadAccess().GetCurrentCommitId();
    }

    public ConstantList<Commit> GetCommits()
    {
        return _connection.ReadAccess().GetCommits();
    }

    public Commit GetCommit( CommitId id )
    {
        // A null id throws before any read access is requested from the connection.
        Guard.ThrowIf.Argument.IsNull( id, nameof( id ) );
        return _connection.ReadAccess().GetCommit( id );
    }

    public ReadOnlySet<CommitId> GetServerCommitIds()
    {
        return _connection.ReadAccess().GetServerCommitIds();
    }

    public ConstantList<Transaction> LocalUncommittedChanges()
    {
        return _connection.ReadAccess().LocalUncommittedChanges();
    }

    public ConstantList<Branch> GetBranches()
    {
        return _connection.ReadAccess().GetBranches();
    }

    public Branch GetBranch( BranchId id )
    {
        // Same null rule as GetCommit. The id is passed to the read access unchanged.
        Guard.ThrowIf.Argument.IsNull( id, nameof( id ) );
        
        return _connection.ReadAccess().GetBranch( id );
    }

    /// <summary>
    /// This and the two amend checks below each make their own ReadAccess call, so checking all
    /// three means three separate accesses.
    /// </summary>
    public bool CanCommitToCurrentBranch()
    {
        return _connection.ReadAccess().CanCommitToCurrentBranch();
    }

    public bool CanAmendCurrentCommit()
    {
        return _connection.ReadAccess().CanAmendCurrentCommit();
    }

    public bool CanAmendCurrentCommitInNewBranch()
    {
        return _connection.ReadAccess().CanAmendCurrentCommitInNewBranch();
    }

    public bool IsAttachedToServer()
    {
        return _connection.ReadAccess().IsAttachedToServer();
    }

    public ICollaborationProjectConfiguration GetCurrentServerConfiguration()
    {
        return _connection.ReadAccess().GetCurrentServerConfiguration();
    }

    /// <summary>
    /// Owns the connection and disposes it together with itself.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _connection.Dispose();
    }
}
