/*
 * Pairs a removal operation with the operations it conflicts with, under a conflict id, plus a
 * RemovedInLocal flag.
 */
using Eldeza.Collaboration.Core.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View;

public sealed record RemovedUsedViewConflict(
    MergeConflictId ConflictId,
    RemoveReferenceIdFromCollectionOperation RemoveOperation,
    ConstantList<Operation> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflict;
