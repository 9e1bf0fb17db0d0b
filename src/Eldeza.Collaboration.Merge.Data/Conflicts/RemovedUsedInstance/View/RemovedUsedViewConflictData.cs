/*
 * Holds the data form of the view conflict: the removed view's data, the conflicting operations'
 * data and RemovedInLocal; Product reads through the removed view.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View;

public sealed record RemovedUsedViewConflictData(
    IProductViewData RemovedView,
    ConstantList<IOperationData> ConflictingOperations,
    bool RemovedInLocal
) : IMergeConflictData
{
    public IProductData Product => RemovedView.Product;
}
