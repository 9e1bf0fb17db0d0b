/*
 * Assembles the data for a closed-property-modified conflict. It resolves the conflict's closed
 * field id and its conflicting operation ids through two injected providers, then packs both
 * results with the conflict's ClosedInLocal flag into one ClosedPropertyModifiedConflictData. The
 * provider holds only its two collaborators, so each GetData call stands on its own.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified;
using Eldeza.Collaboration.Merge.Data.Providers.InstanceField;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.ReadOnly;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ClosedPropertyModified
{
	/// <summary>
	/// The attribute ties this provider's lifetime to scopes tagged with IMergeSessionLifetimeTag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentClosedPropertyModifiedConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<ClosedPropertyModifiedConflict, ClosedPropertyModifiedConflictData>,
			IConcurrentSpecificMergeConflictDataProvider
	{
		private readonly IConcurrentInstanceFieldDataProvider _instanceFieldDataProvider;
		private readonly IConcurrentOperationDataProvider _operationDataProvider;
		public ConcurrentClosedPropertyModifiedConflictDataProvider(
			IConcurrentInstanceFieldDataProvider instanceFieldDataProvider,
			IConcurrentOperationDataProvider operationDataProvider
		)
		{
			// Both collaborators are required. The operation provider is checked first, so if both
			// are null the error names operationDataProvider.
			Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
			Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider, nameof(instanceFieldDataProvider));
			this._instanceFieldDataProvider = instanceFieldDataProvider;
			this._operationDataProvider = operationDataProvider;
		}
		public ClosedPropertyModifiedConflictData GetData(
			IMergeRepositoryReadAccess readAccess,
			ClosedPropertyModifiedConflict conflict
		)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			// conflict is checked before readAccess, so a call with both null reports conflict.
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			var closedFieldId = conflict.ClosedFieldId;
			// The field lookup and the operation lookup both take the merge read access itself,
			// not its RepositoryAccess.
			var closedFieldData = _instanceFieldDataProvider.GetInstanceFieldData(closedFieldId, readAccess);
			var conflictedOperationIds = conflict.ConflictingOperations;
			var conflictedOperations = _operationDataProvider.GetData(conflictedOperationIds, readAccess);

			// The field data, the operation data and the ClosedInLocal flag go into the result
			// unchanged, in that argument order.
			return new ClosedPropertyModifiedConflictData(closedFieldData,
					conflictedOperations,
					conflict.ClosedInLocal
				);
		}
    }
}
