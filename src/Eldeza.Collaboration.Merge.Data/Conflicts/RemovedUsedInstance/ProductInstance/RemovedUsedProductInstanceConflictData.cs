using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;

/// <summary>
/// Data counterpart of RemovedUsedProductInstanceConflict, holding the removed product instance
/// instead of the remove operation.
/// </summary>
public sealed record RemovedUsedProductInstanceConflictData(
    IProductInstanceData RemovedInstance,
    ConstantList<IOperationData> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflictData;
