using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch;

//record
public sealed record DeprecatedProductUsedInOppositeBranchConflict(
    MergeConflictId ConflictId,
    ModelId ProductId,
    ConstantList<Operation> ConflictingOperations,
    bool DeprecatedInLocal)
    : IMergeConflict;
