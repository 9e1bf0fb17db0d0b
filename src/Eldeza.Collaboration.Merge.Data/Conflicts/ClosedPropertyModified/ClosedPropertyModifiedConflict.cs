using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified;

//record
public sealed record ClosedPropertyModifiedConflict(
    MergeConflictId ConflictId,
    InstanceFieldId ClosedFieldId,
    ConstantList<Operation> ConflictingOperations,
    bool ClosedInLocal
    ) : IMergeConflict;
