/*
 * Same shape as the view conflict, for a view family: a removal operation, its conflicting
 * operations, a conflict id and RemovedInLocal.
 */
using Eldeza.Collaboration.Core.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily;

public sealed record RemovedUsedViewFamilyConflict(
    MergeConflictId ConflictId,
    RemoveReferenceIdFromCollectionOperation RemoveOperation,
    ConstantList<Operation> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflict;
