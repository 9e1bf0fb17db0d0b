using Eldeza.Collaboration.Core.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property;

/// <summary>
/// Pairs the removal of a property with the other side's operations that still use it; RemovedInLocal
/// tells which side removed it.
/// </summary>
public sealed record RemovedUsedPropertyConflict(
    MergeConflictId ConflictId,
    RemoveReferenceIdFromCollectionOperation RemoveOperation,
    ConstantList<Operation> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflict;
