/*
 * Conflict data naming a product, a removed family, the operations that conflict with the removal,
 * and whether the removal happened locally.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily;

public sealed record RemovedUsedProductFamilyConflictData(
	IProductData Product,
	IFamilyData RemovedFamily,
	ConstantList<IOperationData> ConflictingOperations,
	bool RemovedInLocal
) : IMergeConflictData;
