using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances;

//record
public sealed record DeprecatedProductAvailableInstancesConflict(
    MergeConflictId ConflictId, 
    ModelId ProductId, 
    ConstantSet<RepositoryObjectId> AvailableInstances) 
    : IMergeConflict, IInvariantViolation;
