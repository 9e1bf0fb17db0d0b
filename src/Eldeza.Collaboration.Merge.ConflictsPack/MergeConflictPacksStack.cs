using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.ConflictsPack;

/// <summary>
/// The conflicts packs of a session stage, the current one on top; rolling back undoes the packs'
/// resolutions from the top down.
/// </summary>
internal sealed class MergeConflictPacksStack
{
    private readonly Stack<MergeConflictsPackHandler> _packs = new();

    public bool IsEmpty => _packs.Count == 0;

    public int Count => _packs.Count;

    public MergeConflictsPackHandler Peek() => _packs.Peek();

    public void Push(MergeConflictsPackHandler conflictsPack)
    {
        Guard.ThrowIf.Argument.IsNull(conflictsPack);

        _packs.Push(conflictsPack);
    }

    public int GetTotalResolvingTransactionsCount() => _packs.Sum(pack => pack.ResolvingTransactionsCount);

    /// <summary>
    /// Undoes every pack's resolutions and drops the packs.
    /// </summary>
    public void Rollback(IDataProviderWriteAccess dataWriteAccess)
    {
        Guard.ThrowIf.Argument.IsNull(dataWriteAccess);

        while (_packs.Count > 0)
        {
            _packs.Pop().Rollback(dataWriteAccess);
        }
    }

    /// <summary>
    /// Drops the packs above the one of the given conflicts and undoes its resolutions, so it is
    /// the current pack again, as when it was first shown. Without such a pack every pack is rolled
    /// back and false is returned.
    /// </summary>
    public bool TryRollbackToEqualPack(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));
        Guard.ThrowIf.Argument.IsNull(dataWriteAccess);

        while (_packs.Count > 0)
        {
            var pack = _packs.Peek();
            pack.Rollback(dataWriteAccess);
            if (pack.ConflictIds.SetEquals(conflictsPack))
            {
                return true;
            }

            _packs.Pop();
        }

        return false;
    }
}
