/*
 * Assembles the data for a ViewLocalVsOtherFamilyCreateCreateConflict: GetData reads the view and
 * both families through two injected concurrent providers, all against the same repository access,
 * and packs the three results into one conflict data object.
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
	internal sealed class ConcurrentViewLocalVsOtherFamilyCreateCreateConflictDataProvider :
		IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateCreateConflict, ViewLocalVsOtherFamilyCreateCreateConflictData>
	{
		private readonly IConcurrentProductViewDataProvider _viewDataProvider;
		private readonly IConcurrentFamilyDataProvider _familyDataProvider;

		public ConcurrentViewLocalVsOtherFamilyCreateCreateConflictDataProvider(
			IConcurrentProductViewDataProvider viewDataProvider,
			IConcurrentFamilyDataProvider familyDataProvider
		)
		{
			// Both dependencies pass the guard before either is stored.
			Argument.IsNull( viewDataProvider, nameof( viewDataProvider ) );
			Argument.IsNull( familyDataProvider, nameof( familyDataProvider ) );

			_viewDataProvider = viewDataProvider;
			_familyDataProvider = familyDataProvider;
		}

		public ViewLocalVsOtherFamilyCreateCreateConflictData GetData( IMergeRepositoryReadAccess readAccess, ViewLocalVsOtherFamilyCreateCreateConflict conflict )
		{
			Argument.IsNull( conflict, nameof( conflict ) );
			Argument.IsNull( readAccess, nameof( readAccess ) );

			// The view id is unwrapped to its DataObjectId, while the family ids are passed as
			// they are. Named arguments are evaluated left to right, so the view is read first,
			// then the local family, then the other family.
			return new ViewLocalVsOtherFamilyCreateCreateConflictData
			(
				viewData: _viewDataProvider.GetData( conflict.ViewId.DataObjectId, readAccess.RepositoryAccess ),
				localFamilyData: _familyDataProvider.GetData( conflict.LocalFamilyId, readAccess.RepositoryAccess ),
				otherFamilyData: _familyDataProvider.GetData( conflict.OtherFamilyId, readAccess.RepositoryAccess )
			);
		}
	}
}
