using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property;

/// <summary>
/// Data counterpart of RemovedUsedPropertyConflict, holding the removed custom property instead of the
/// remove operation.
/// </summary>
public sealed record RemovedUsedPropertyConflictData(
    ICustomFamilyPropertyDescriptionData RemovedProperty,
    ConstantList<IOperationData> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflictData;
