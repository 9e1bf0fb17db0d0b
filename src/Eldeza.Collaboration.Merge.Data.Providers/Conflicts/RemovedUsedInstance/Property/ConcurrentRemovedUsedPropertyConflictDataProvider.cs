/*
 * Assembles the data shown for a RemovedUsedPropertyConflict. The element removed by the
 * conflict's remove operation is resolved as a custom family property description, and the
 * conflicting operations are converted to operation data. Both are returned together with the
 * RemovedInLocal flag. The object is created once per merge-session lifetime scope.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.Property
{
	[InstancePerMatchingLifetimeScope(typeof (IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentRemovedUsedPropertyConflictDataProvider :
		IConcurrentSpecificMergeConflictDataProvider<RemovedUsedPropertyConflict, RemovedUsedPropertyConflictData>
	{
		public ConcurrentRemovedUsedPropertyConflictDataProvider(IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
		                                                         IConcurrentOperationDataProvider operationDataProvider)
		{
			// The guards run before either field is assigned, so a constructed provider always
			// holds both dependencies.
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider, nameof(propertyDescriptionDataProvider));

			_propertyDescriptionDataProvider = propertyDescriptionDataProvider;
			_operationDataProvider = operationDataProvider;
		}

		public RemovedUsedPropertyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedPropertyConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// Throws InvalidCastException if RemoveOperation is not a CollectionElementOperation.
			// ReferencedId identifies the removed property, and the owner id is not used.
			var operation = (CollectionElementOperation)conflict.RemoveOperation;
			var propertyDescription = _propertyDescriptionDataProvider.GetData(operation.ReferencedId, readAccess.RepositoryAccess);
			// The operation conversion receives the full read access, whereas the description
			// lookup only gets its RepositoryAccess.
			var operations = _operationDataProvider.GetData((ReadOnlyList<Operation>)conflict.ConflictingOperations, readAccess);

			return new RemovedUsedPropertyConflictData(propertyDescription, operations, conflict.RemovedInLocal);
		}

		private readonly IConcurrentCustomFamilyPropertyDescriptionDataProvider _propertyDescriptionDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
	}
}
