/*
 * Assembles the data shown for a RemovedUsedProductFamilyConflict from three lookups. GetData
 * reads the conflict's remove operation as a collection-element operation and resolves the
 * collection's owner as a product and the removed element as a family. It then turns the
 * conflicting operations into operation data and packs all three with the RemovedInLocal flag. The
 * product and family lookups use the repository access of the same read access, and the injected
 * providers are fixed at construction.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductFamily
{
	/// <summary>
	/// The container creates one instance per lifetime scope tagged with IMergeSessionLifetimeTag,
	/// so the same provider serves every resolve within that scope.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof (IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentRemovedUsedProductFamilyConflictDataProvider :
		IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductFamilyConflict, RemovedUsedProductFamilyConflictData>
	{
		public ConcurrentRemovedUsedProductFamilyConflictDataProvider(IConcurrentFamilyDataProvider familyDataProvider,
		                                                              IConcurrentProductDataProvider productDataProvider,
		                                                              IConcurrentOperationDataProvider operationDataProvider)
		{
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
			Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));

			_familyDataProvider = familyDataProvider;
			_productDataProvider = productDataProvider;
			_operationDataProvider = operationDataProvider;
		}

		public RemovedUsedProductFamilyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedProductFamilyConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// The cast throws if the remove operation is not a CollectionElementOperation. Its
			// owner id names the product and its referenced id names the removed family.
			var operation = (CollectionElementOperation)conflict.RemoveOperation;
			// Only the ModelId part of the owner id is passed to the product lookup.
			var product = _productDataProvider.GetData(operation.CollectionOwnerId.ModelId, readAccess.RepositoryAccess); ;
			var family = _familyDataProvider.GetData(operation.ReferencedId, readAccess.RepositoryAccess);
			var operations = _operationDataProvider.GetData((ReadOnlyList<Operation>)conflict.ConflictingOperations, readAccess);

			return new RemovedUsedProductFamilyConflictData(product, family, operations, conflict.RemovedInLocal);
		}

		private readonly IConcurrentFamilyDataProvider _familyDataProvider;
		private readonly IConcurrentProductDataProvider _productDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
	}
}
