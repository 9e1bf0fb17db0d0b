/*
 * Gathers the data for a RemovedUsedViewConflict into one RemovedUsedViewConflictData. That data
 * holds the view that the conflict's remove operation refers to, the data of the operations that
 * conflict with the removal, and the RemovedInLocal flag. It is the specific provider the
 * merge-conflict dispatcher picks for this conflict type, and its fields are read-only, so one
 * shared instance per session keeps no per-call state.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.View;

// Resolve one instance within the merge session
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentRemovedUsedViewConflictDataProvider : 
    IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewConflict, RemovedUsedViewConflictData>
{
    private readonly IConcurrentProductViewDataProvider _viewDataProvider;
    private readonly IConcurrentOperationDataProvider _operationDataProvider;

    public ConcurrentRemovedUsedViewConflictDataProvider(
        IConcurrentProductViewDataProvider viewDataProvider,
        IConcurrentOperationDataProvider operationDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(operationDataProvider);
        Guard.ThrowIf.Argument.IsNull(viewDataProvider);
        _viewDataProvider = viewDataProvider;
        _operationDataProvider = operationDataProvider;
    }

    public RemovedUsedViewConflictData GetData(
        IMergeRepositoryReadAccess readAccess,
        RemovedUsedViewConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(conflict);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // The view is read by the remove operation's ReferencedId through
        // readAccess.RepositoryAccess, while the operations below get the whole merge read access.
        var view = _viewDataProvider.GetData(conflict.RemoveOperation.ReferencedId, readAccess.RepositoryAccess);
        var usedOps = _operationDataProvider.GetData(conflict.ConflictingOperations, readAccess);

        return new RemovedUsedViewConflictData(view, usedOps, conflict.RemovedInLocal);
    }
}
