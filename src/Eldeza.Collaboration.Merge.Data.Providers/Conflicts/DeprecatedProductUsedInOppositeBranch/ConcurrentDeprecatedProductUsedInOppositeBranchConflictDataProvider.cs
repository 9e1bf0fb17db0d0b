/*
 * Gathers the data for a deprecated-product-used-in-opposite-branch conflict. It looks up the
 * product by ProductId, resolves the conflict's conflicting operation ids to operation data, and
 * returns both with the conflict's DeprecatedInLocal flag. Product data comes through
 * readAccess.RepositoryAccess, while operations are read through the merge read access itself.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.ReadOnly;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductUsedInOppositeBranch
{
	/// <summary>
	/// The attribute ties this provider's lifetime to scopes tagged with IMergeSessionLifetimeTag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentDeprecatedProductUsedInOppositeBranchConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductUsedInOppositeBranchConflict, DeprecatedProductUsedInOppositeBranchConflictData>,
			IConcurrentSpecificMergeConflictDataProvider
	{
		private readonly IConcurrentProductDataProvider _productDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
		public ConcurrentDeprecatedProductUsedInOppositeBranchConflictDataProvider(
			IConcurrentProductDataProvider productDataProvider,
			IConcurrentOperationDataProvider operationDataProvider
			)
		{
			// The operation provider is checked first, so if both are null the error names
			// operationDataProvider.
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
			this._productDataProvider = productDataProvider;
			this._operationDataProvider = operationDataProvider;
		}

		public DeprecatedProductUsedInOppositeBranchConflictData GetData(
			IMergeRepositoryReadAccess readAccess,
			DeprecatedProductUsedInOppositeBranchConflict conflict
			)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			// conflict is checked before readAccess, so a call with both null reports conflict.
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// Product data uses readAccess.RepositoryAccess, while the operation lookup below
			// takes readAccess itself.
			var productData = _productDataProvider.GetData(conflict.ProductId, readAccess.RepositoryAccess);
			var conflictedOperationIds = conflict.ConflictingOperations;
			// All conflicting operation ids go to the provider in a single call rather than one
			// call per id.
			var conflictedOperations = _operationDataProvider.GetData(conflictedOperationIds, readAccess);

			// The product data, the operation data and the DeprecatedInLocal flag are passed
			// through unchanged, in that order.
			return new DeprecatedProductUsedInOppositeBranchConflictData(productData,
					conflictedOperations,
					conflict.DeprecatedInLocal
				);
		}
    }
}
