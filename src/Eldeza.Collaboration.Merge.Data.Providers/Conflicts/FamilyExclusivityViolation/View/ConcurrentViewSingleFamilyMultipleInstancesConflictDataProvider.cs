/*
 * Builds the data for a conflict in which one view holds instances of several families. The view
 * is looked up once by its data object id, and each listed family id is turned into family data.
 * The result is the view plus a constant list of families.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// One instance per merge-session lifetime scope, shared by all conflicts handled in that session.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentViewSingleFamilyMultipleInstancesConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ViewSingleFamilyMultipleInstancesConflict, ViewSingleFamilyMultipleInstancesConflictData>
{
    private readonly IConcurrentProductViewDataProvider _viewDataProvider;
    private readonly IConcurrentFamilyDataProvider _familyDataProvider;

    public ConcurrentViewSingleFamilyMultipleInstancesConflictDataProvider(
        IConcurrentProductViewDataProvider viewDataProvider,
        IConcurrentFamilyDataProvider familyDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));
        Guard.ThrowIf.Argument.IsNull(viewDataProvider, nameof(viewDataProvider));

        _viewDataProvider = viewDataProvider;
        _familyDataProvider = familyDataProvider;
    }

    public ViewSingleFamilyMultipleInstancesConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ViewSingleFamilyMultipleInstancesConflict conflict)
    {
        // Both inputs are checked before the view or any family is read.
        Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // Only the DataObjectId part of the view id is passed to the view provider. The families
        // are projected with one lookup per id, so two family ids give two lookups and a two-item
        // list.
        return new ViewSingleFamilyMultipleInstancesConflictData(
            _viewDataProvider.GetData(conflict.ViewId.DataObjectId, readAccess.RepositoryAccess),
            conflict.FamilyIds
                .ToConstantList(
                    familyId => _familyDataProvider.GetData(familyId, readAccess.RepositoryAccess)));
    }
}
