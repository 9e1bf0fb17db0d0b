/*
 * Builds the data for a SetVsSetRemoveReferenceIdInDictionaryConflict from three operations. The
 * local set operation and the other side's set preceding its clear are both resolved through the
 * set-operation provider. The other side's remove is resolved through the remove-operation
 * provider. The three results go to the conflict data constructor, and the whole readAccess is
 * passed on rather than its RepositoryAccess.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement
{
	/// <summary>
	/// The container attribute binds each instance to the lifetime scope matched by
	/// IMergeSessionLifetimeTag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentSetVsSetRemoveReferenceIdInDictionaryConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<SetVsSetRemoveReferenceIdInDictionaryConflict, SetVsSetRemoveReferenceIdInDictionaryConflictData>
	{
		/// <summary>
		/// Used twice per call: once for the local operation and once for the other side's set that
		/// precedes the clear.
		/// </summary>
		private readonly IConcurrentSpecificOperationDataProvider<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> _setOperationDataProvider;
		private readonly IConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> _removeOperationDataProvider;

		public ConcurrentSetVsSetRemoveReferenceIdInDictionaryConflictDataProvider(
			IConcurrentSpecificOperationDataProvider<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> setOperationDataProvider,
			IConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> removeOperationDataProvider
		)
		{
			// Both dependencies pass the guard before either is stored.
			Argument.IsNull( removeOperationDataProvider, nameof( removeOperationDataProvider ) );
			Argument.IsNull( setOperationDataProvider, nameof( setOperationDataProvider ) );

			_setOperationDataProvider = setOperationDataProvider;
			_removeOperationDataProvider = removeOperationDataProvider;
		}

		public SetVsSetRemoveReferenceIdInDictionaryConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetRemoveReferenceIdInDictionaryConflict conflict)
		{
			Argument.IsNull( conflict, nameof( conflict ) );
			Argument.IsNull( readAccess, nameof( readAccess ) );

			// The reads run in this order: local set, other preceding set, then other remove. If
			// any provider throws, no data object is built.
			var localOperationData = _setOperationDataProvider.GetData( conflict.LocalOperation, readAccess );
			var otherOperationPrecedingClearData = _setOperationDataProvider.GetData( conflict.OtherSetPrecedingClear, readAccess );
			var otherRemoveOperationData = _removeOperationDataProvider.GetData( conflict.OtherOperation, readAccess );

			// The constructor takes the remove data before the preceding-set data, which reverses
			// the reading order. Any change here must keep these positional arguments in this
			// sequence.
			return new SetVsSetRemoveReferenceIdInDictionaryConflictData( localOperationData, otherRemoveOperationData, otherOperationPrecedingClearData );
		}
	}
}
