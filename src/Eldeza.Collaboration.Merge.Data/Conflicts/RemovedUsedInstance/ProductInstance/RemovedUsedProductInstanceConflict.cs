using Eldeza.Collaboration.Core.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;

/// <summary>
/// Pairs the removal of a product instance with the other side's operations that still use it; RemovedInLocal
/// tells which side removed it.
/// </summary>
public sealed record RemovedUsedProductInstanceConflict(
    MergeConflictId ConflictId,
    RemoveReferenceIdFromCollectionOperation RemoveOperation,
    ConstantList<Operation> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflict;
