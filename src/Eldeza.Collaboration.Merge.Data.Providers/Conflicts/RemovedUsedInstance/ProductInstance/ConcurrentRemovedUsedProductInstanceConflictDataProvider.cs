/*
 * Assembles the data shown for a RemovedUsedProductInstanceConflict. The removed element of the
 * conflict's remove operation is resolved as a product instance, and the conflicting operations
 * are converted to operation data. Both are returned with the RemovedInLocal flag. Unlike the
 * product family variant, the collection owner is not looked up.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductInstance
{
	[InstancePerMatchingLifetimeScope(typeof (IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentRemovedUsedProductInstanceConflictDataProvider :
		IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductInstanceConflict, RemovedUsedProductInstanceConflictData>
	{
		public ConcurrentRemovedUsedProductInstanceConflictDataProvider(IConcurrentProductInstanceDataProvider productInstanceDataProvider,
		                                                                IConcurrentOperationDataProvider operationDataProvider)
		{
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(productInstanceDataProvider, nameof(productInstanceDataProvider));

			_productInstanceDataProvider = productInstanceDataProvider;
			_operationDataProvider = operationDataProvider;
		}

		public RemovedUsedProductInstanceConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedProductInstanceConflict conflict)
		{
			// The conflict is checked before the read access, so when both are null the error
			// names the conflict.
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// Throws if RemoveOperation is not a CollectionElementOperation; only its ReferencedId
			// is used here.
			var operation = (CollectionElementOperation)conflict.RemoveOperation;
			var productInstance = _productInstanceDataProvider.GetData(operation.ReferencedId, readAccess.RepositoryAccess);
			// The explicit cast requires ConflictingOperations to convert to
			// ReadOnlyList<Operation>. This conversion takes the whole read access, while the
			// instance lookup gets only its repository access.
			var operations = _operationDataProvider.GetData((ReadOnlyList<Operation>)conflict.ConflictingOperations, readAccess);

			return new RemovedUsedProductInstanceConflictData(productInstance, operations, conflict.RemovedInLocal);
		}

		private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
	}
}
