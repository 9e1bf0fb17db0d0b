using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances;

//record
public sealed record DeprecatedProductAvailableInstancesConflictData(
    IProductData Product,
    ConstantList<IProductInstanceData> AvailableInstances)
    :IMergeConflictData;
