using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// One merge: its conflicts come out pack by pack, are resolved, undone or rolled back, until the
/// merge can be finished.
/// </summary>
internal interface IMergeSession
{
    MergeSessionId Id { get; }

    MergeSessionConfiguration SessionConfiguration { get; }

    bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts);

    void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess);

    void UndoResolutionsInCurrentConflictsPack(int count, IMergeRepositoryWriteAccess repositoryAccess);

    /// <summary>
    /// False while conflicts are unresolved.
    /// </summary>
    bool TryFinishMerge(IMergeRepositoryReadAccess readAccess);

    void Rollback(IDataProviderWriteAccess dataWriteAccess);

    void RollbackTo(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess);
}
