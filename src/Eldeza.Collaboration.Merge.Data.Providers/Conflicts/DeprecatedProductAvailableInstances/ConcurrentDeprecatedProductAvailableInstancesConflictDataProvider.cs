/*
 * Builds the data for a deprecated-product-available-instances conflict. It looks up the product
 * by the conflict's ProductId, resolves each id in AvailableInstances to product instance data,
 * and combines both into a DeprecatedProductAvailableInstancesConflictData. Both lookups run
 * against readAccess.RepositoryAccess rather than against the merge read access itself.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductAvailableInstances
{
	/// <summary>
	/// The attribute ties this provider's lifetime to scopes tagged with IMergeSessionLifetimeTag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentDeprecatedProductAvailableInstancesConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductAvailableInstancesConflict, DeprecatedProductAvailableInstancesConflictData>,
			IConcurrentSpecificMergeConflictDataProvider
	{
		private readonly IConcurrentProductDataProvider _productDataProvider;
		private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;

		public ConcurrentDeprecatedProductAvailableInstancesConflictDataProvider(
			IConcurrentProductDataProvider productDataProvider,
			IConcurrentProductInstanceDataProvider productInstanceDataProvider
		)
		{
			// The instance provider is checked first, so if both are null the error names
			// productInstanceDataProvider.
			Guard.ThrowIf.Argument.IsNull(productInstanceDataProvider, nameof(productInstanceDataProvider));
			Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
			this._productDataProvider = productDataProvider;
			this._productInstanceDataProvider = productInstanceDataProvider;
		}

		public DeprecatedProductAvailableInstancesConflictData GetData(
			IMergeRepositoryReadAccess readAccess,
			DeprecatedProductAvailableInstancesConflict conflict
		)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			// conflict is checked before readAccess, so a call with both null reports conflict.
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// The product lookup goes through readAccess.RepositoryAccess, not readAccess itself.
			var productData = _productDataProvider.GetData(conflict.ProductId, readAccess.RepositoryAccess);
			var availableInstancesIds = conflict.AvailableInstances;
			// One instance lookup runs for each id, so a conflict with three available instances
			// makes three provider calls. The results are gathered into a constant list.
			var availableInstances = availableInstancesIds.ToConstantList(instanceId => _productInstanceDataProvider.GetData(instanceId, readAccess.RepositoryAccess));

			// The list holds instance data, not the raw ids, so callers need no further repository
			// access.
			return new DeprecatedProductAvailableInstancesConflictData(productData, availableInstances);
		}
    }
}
