/*
 * Assembles the data for a ViewLocalVsOtherFamilyCreateRestoreConflict: GetData reads the view and
 * both families through two injected concurrent providers over one repository access. It adds the
 * conflict's RestoredUsedInLocal flag as it stands.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View
{
	/// <summary>
	/// The container attribute binds each instance to the lifetime scope matched by
	/// IMergeSessionLifetimeTag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentViewLocalVsOtherFamilyCreateRestoreConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<
			ViewLocalVsOtherFamilyCreateRestoreConflict,
			ViewLocalVsOtherFamilyCreateRestoreConflictData
		>
	{
		private readonly IConcurrentProductViewDataProvider _viewDataProvider;
		private readonly IConcurrentFamilyDataProvider _familyDataProvider;

		public ConcurrentViewLocalVsOtherFamilyCreateRestoreConflictDataProvider(
			IConcurrentProductViewDataProvider viewDataProvider,
			IConcurrentFamilyDataProvider familyDataProvider
		)
		{
			// Each dependency passes the guard before either field is set.
			Argument.IsNull( familyDataProvider, nameof( familyDataProvider ) );
			Argument.IsNull( viewDataProvider, nameof( viewDataProvider ) );

			_viewDataProvider = viewDataProvider;
			_familyDataProvider = familyDataProvider;
		}

		public ViewLocalVsOtherFamilyCreateRestoreConflictData GetData(
			IMergeRepositoryReadAccess readAccess,
			ViewLocalVsOtherFamilyCreateRestoreConflict conflict
		)
		{
			Argument.IsNull( conflict, nameof( conflict ) );
			Argument.IsNull( readAccess, nameof( readAccess ) );

			// Only restoredUsedInLocal is copied from the conflict without a repository read. The
			// view id is unwrapped to DataObjectId, and the family ids go through unchanged. The
			// reads run in argument order: view, then local family, then other family.
			return new ViewLocalVsOtherFamilyCreateRestoreConflictData
			(
				viewData: _viewDataProvider.GetData( conflict.ViewId.DataObjectId, readAccess.RepositoryAccess ),
				localFamilyData: _familyDataProvider.GetData( conflict.LocalFamilyId, readAccess.RepositoryAccess ),
				otherFamilyData: _familyDataProvider.GetData( conflict.OtherFamilyId, readAccess.RepositoryAccess ),
				restoredUsedInLocal: conflict.RestoredUsedInLocal
			);
		}
	}
}
