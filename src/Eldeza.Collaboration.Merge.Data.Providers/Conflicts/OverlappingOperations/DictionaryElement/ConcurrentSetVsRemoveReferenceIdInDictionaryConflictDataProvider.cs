/*
 * Builds the data for a conflict in which the local side set a reference id in a dictionary while
 * the other side removed it, the mirror of the remove-versus-set case. The local operation goes
 * through the set provider and the other operation through the remove provider. Both reads use the
 * same repository access. The class keeps only the two readonly providers passed to its
 * constructor, so it holds no per-call state.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

using SetReferenceIdToDictionaryOperation = Eldeza.Collaboration.Core.Operations.SetReferenceIdToDictionaryOperation;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetVsRemoveReferenceIdInDictionaryConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	SetVsRemoveReferenceIdInDictionaryConflict,
	SetVsRemoveReferenceIdInDictionaryConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> _removeOperationDataProvider;

	public ConcurrentSetVsRemoveReferenceIdInDictionaryConflictDataProvider(IConcurrentSpecificOperationDataProvider<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> removeOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull(removeOperationDataProvider);
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
		_removeOperationDataProvider = removeOperationDataProvider;
	}

	/// <summary>
	/// Null arguments are rejected before either provider is called.
	/// </summary>
	public SetVsRemoveReferenceIdInDictionaryConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsRemoveReferenceIdInDictionaryConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		// The roles here are the reverse of the remove-versus-set provider. LocalOperation must be
		// a set operation and OtherOperation a remove, and the result takes the set data first.
		var setOperationData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var removeOperationData = _removeOperationDataProvider.GetData(conflict.OtherOperation, readAccess);

		return new SetVsRemoveReferenceIdInDictionaryConflictData(setOperationData, removeOperationData);
	}
}
