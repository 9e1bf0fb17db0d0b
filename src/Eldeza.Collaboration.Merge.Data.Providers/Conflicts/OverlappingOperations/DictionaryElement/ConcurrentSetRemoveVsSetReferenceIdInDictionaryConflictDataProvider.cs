/*
 * Builds the data for a conflict in which the local side set a dictionary reference id and then
 * removed it, while the other side set one. The set provider is called twice, once for the local
 * set that preceded the clear and once for the other side's set. The remove provider is called
 * once, for the local removal. All three reads use the same repository access, and the results are
 * packaged into one conflict data object.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetRemoveVsSetReferenceIdInDictionaryConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	SetRemoveVsSetReferenceIdInDictionaryConflict,
	SetRemoveVsSetReferenceIdInDictionaryConflictData>
{
	/// <summary>
	/// A single provider serves both set-type reads, the local preceding set and the other side's
	/// set.
	/// </summary>
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> _removeOperationDataProvider;

	public ConcurrentSetRemoveVsSetReferenceIdInDictionaryConflictDataProvider(IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> removeOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull(removeOperationDataProvider);
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
		_removeOperationDataProvider = removeOperationDataProvider;
	}

	public SetRemoveVsSetReferenceIdInDictionaryConflictData GetData(IMergeRepositoryReadAccess readAccess, SetRemoveVsSetReferenceIdInDictionaryConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		// The preceding set is read first but passed last to the result constructor, whose order
		// is remove, other set, then preceding set. The second and third arguments share a type,
		// so swapping them would still compile and would silently exchange the other side's set
		// with the local preceding one.
		var beforeOperationSetData = _setOperationDataProvider.GetData(conflict.LocalSetPrecedingClear, readAccess);
		var removeOperationData = _removeOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var setOperationData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);

		return new SetRemoveVsSetReferenceIdInDictionaryConflictData(removeOperationData, setOperationData, beforeOperationSetData);
	}
}
