using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge.SessionStates;

/// <summary>
/// One stage of a merge session: it detects its conflicts pack by pack and keeps the resolutions
/// made on them.
/// </summary>
internal interface IMergeSessionState
{
    bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts);

    void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess);

    void UndoResolutionsInCurrentConflictsPack(int count, IMergeRepositoryWriteAccess repositoryAccess);

    void Rollback(IDataProviderWriteAccess dataWriteAccess);

    /// <summary>
    /// False when the stage holds no pack equal to the given one.
    /// </summary>
    bool TryRollbackTo(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess);
}
