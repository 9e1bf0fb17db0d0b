using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.VCS.Utils.Commits;

/// <summary>
/// Looks up commits of a fixed list, kept in its natural order (each parent before its children), by id.
/// </summary>
public sealed class ConstantCommitsProvider
{
    private readonly ConstantList<Commit> _commitsInNaturalOrder;
    private readonly ConstantDictionary<CommitId, Commit> _commitsById;

    public ConstantCommitsProvider(ConstantList<Commit> commitsInNaturalOrder)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(commitsInNaturalOrder.IsValid, nameof(commitsInNaturalOrder));

        _commitsInNaturalOrder = commitsInNaturalOrder;
        _commitsById = commitsInNaturalOrder.ToConstantDictionary(commit => commit.Id);
    }

    /// <summary>
    /// The commits, each parent before its children.
    /// </summary>
    public ConstantList<Commit> GetCommitsInNaturalOrder() => _commitsInNaturalOrder;

    /// <summary>
    /// The commit with the given id; it must be in the list.
    /// </summary>
    public Commit GetCommit(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
        return _commitsById[commitId];
    }

    /// <summary>
    /// The ids of the commits that follow the given one through their first or second parent, directly or
    /// through other commits; the given commit is not among them.
    /// </summary>
    public ConstantSet<CommitId> GetAllDescendants(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

        var descendants = ConstantSet.CreateBuilder<CommitId>();
        // In natural order a commit's parents come before it, so one pass finds every descendant.
        foreach (var commit in _commitsInNaturalOrder)
        {
            if (IsChildOf(commit, commitId) || descendants.Contains(commit.ParentId) ||
                (commit.SecondParentId is not null && descendants.Contains(commit.SecondParentId)))
                descendants.Add(commit.Id);
        }

        return descendants.MoveToConstant();
    }

    private static bool IsChildOf(Commit commit, CommitId parentId) =>
        parentId.Equals(commit.ParentId) || parentId.Equals(commit.SecondParentId);
}
