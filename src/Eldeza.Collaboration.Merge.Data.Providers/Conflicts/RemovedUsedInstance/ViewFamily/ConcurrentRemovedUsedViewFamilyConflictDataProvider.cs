/*
 * Assembles the data shown for a RemovedUsedViewFamilyConflict. The conflict's remove operation is
 * read as a collection-element operation. Its collection owner is resolved as a product view and
 * its referenced element as a family, and the conflicting operations are converted to operation
 * data. The three results and the RemovedInLocal flag form the returned data.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ViewFamily
{
	[InstancePerMatchingLifetimeScope(typeof (IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentRemovedUsedViewFamilyConflictDataProvider :
		IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewFamilyConflict, RemovedUsedViewFamilyConflictData>
	{
		public ConcurrentRemovedUsedViewFamilyConflictDataProvider(IConcurrentFamilyDataProvider familyDataProvider,
		                                                           IConcurrentProductViewDataProvider viewDataProvider,
		                                                           IConcurrentOperationDataProvider operationDataProvider)
		{
			// Arguments are checked in reverse order of the parameter list, so with several nulls
			// the operation provider is named first.
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(viewDataProvider, nameof(viewDataProvider));
			Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));

			_familyDataProvider = familyDataProvider;
			_viewDataProvider = viewDataProvider;
			_operationDataProvider = operationDataProvider;
		}

		public RemovedUsedViewFamilyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedViewFamilyConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			var operation = (CollectionElementOperation)conflict.RemoveOperation;
			// The whole owner id goes to the view lookup, whereas the product family variant
			// passes only its ModelId.
			var view = _viewDataProvider.GetData(operation.CollectionOwnerId, readAccess.RepositoryAccess); ;
			var family = _familyDataProvider.GetData(operation.ReferencedId, readAccess.RepositoryAccess);
			// All three lookups happen before the result is built, so a failure in any of them
			// yields no partial data.
			var operations = _operationDataProvider.GetData((ReadOnlyList<Operation>)conflict.ConflictingOperations, readAccess);

			return new RemovedUsedViewFamilyConflictData(view, family, operations, conflict.RemovedInLocal);
		}

		private readonly IConcurrentFamilyDataProvider _familyDataProvider;
		private readonly IConcurrentProductViewDataProvider _viewDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
	}
}
