using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.ConflictsPack;

/// <summary>
/// One pack of conflicts shown together, with the resolutions made on it in order; each resolution
/// keeps how many transactions it applied, so it can be undone.
/// </summary>
internal sealed class MergeConflictsPackHandler
{
    private readonly ConstantList<IMergeConflict> _conflicts;
    private readonly IConcurrentMergeConflictsResolver _resolver;
    private readonly IConcurrentMergeConflictImplicitResolutionChecker _implicitResolutionChecker;
    private readonly Stack<(MergeConflictId ConflictId, int TransactionsCount)> _resolutions = new();

    internal MergeConflictsPackHandler(
        IEnumerable<IMergeConflict> conflicts,
        IConcurrentMergeConflictsResolver resolver,
        IConcurrentMergeConflictImplicitResolutionChecker implicitResolutionChecker)
    {
        _conflicts = conflicts.ToConstantList();
        _resolver = resolver;
        _implicitResolutionChecker = implicitResolutionChecker;
        ConflictIds = _conflicts.AsEnumerable().Select(conflict => conflict.ConflictId).ToConstantSet();
    }

    public static MergeConflictsPackBuilder CreateBuilder() => new();

    public ConstantSet<MergeConflictId> ConflictIds { get; }

    /// <summary>
    /// The transactions the resolutions of this pack applied.
    /// </summary>
    public int ResolvingTransactionsCount => _resolutions.Sum(resolution => resolution.TransactionsCount);

    /// <summary>
    /// The conflicts neither resolved by the user nor resolved by the repository's state.
    /// </summary>
    public bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out ConstantList<IMergeConflict> unresolvedConflicts)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        unresolvedConflicts = _conflicts.AsEnumerable()
            .Where(conflict => IsResolved(conflict.ConflictId) == false && _implicitResolutionChecker.ResolvedImplicitly(readAccess, conflict) == false)
            .ToConstantList();
        return unresolvedConflicts.Count > 0;
    }

    public void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Precondition.Failed(ConflictIds.Contains(conflictId), "The conflict is not in the current conflicts pack");
        Guard.ThrowIf.Precondition.Failed(IsResolved(conflictId) == false, "The conflict is already resolved");

        var readAccess = repositoryAccess.DataAccess.ReadAccess();
        var transactionsBefore = readAccess.UndoStackCount;
        _resolver.Resolve(repositoryAccess, resolutionData);
        // The resolution's writes are committed as a transaction of their own here, so that they are counted, and undone
        // with it, apart from the rest of the merge transaction.
        repositoryAccess.DataAccess.WriteAccess().CommitTransaction(new TransactionInfo(TransactionDescription.MergeConflictsResolving, TransactionMode.Default));
        _resolutions.Push((conflictId, readAccess.UndoStackCount - transactionsBefore));
    }

    /// <summary>
    /// Undoes the given number of the last resolutions, last first.
    /// </summary>
    public void UndoResolutions(int count, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Precondition.Failed(count >= 0 && count <= _resolutions.Count, "No such number of resolutions in the current conflicts pack");

        var dataWriteAccess = repositoryAccess.DataAccess.WriteAccess();
        for (var i = 0; i < count; i++)
        {
            Undo(_resolutions.Pop().TransactionsCount, dataWriteAccess);
        }
    }

    /// <summary>
    /// Undoes every resolution of the pack.
    /// </summary>
    public void Rollback(IDataProviderWriteAccess dataWriteAccess)
    {
        Guard.ThrowIf.Argument.IsNull(dataWriteAccess);

        Undo(ResolvingTransactionsCount, dataWriteAccess);
        _resolutions.Clear();
    }

    private bool IsResolved(MergeConflictId conflictId) => _resolutions.Any(resolution => resolution.ConflictId == conflictId);

    private static void Undo(int transactionsCount, IDataProviderWriteAccess dataWriteAccess)
    {
        for (var i = 0; i < transactionsCount; i++)
        {
            dataWriteAccess.Undo();
        }
    }
}
