/*
 * Holds the data form of the view family conflict: the view's data, the removed family's data, the
 * conflicting operations' data and RemovedInLocal.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily;

public sealed record RemovedUsedViewFamilyConflictData(
	IProductViewData ViewData,
	IFamilyData RemovedFamily,
	ConstantList<IOperationData> ConflictingOperations,
	bool RemovedInLocal
) : IMergeConflictData;
