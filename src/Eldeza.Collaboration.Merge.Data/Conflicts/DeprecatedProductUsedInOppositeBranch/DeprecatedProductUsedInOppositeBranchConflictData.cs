using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch;

//record
public sealed record DeprecatedProductUsedInOppositeBranchConflictData(
    IProductData Product,
    ConstantList<IOperationData> ConflictingOperations,
    bool DeprecatedInLocal)
    :IMergeConflictData;
