/*
 * Builds the data object for a conflict in which the local side removed a reference id from a
 * dictionary while the other side set one. Two injected operation-data providers each turn one
 * operation of the conflict into its data form by reading through the supplied repository access,
 * and GetData pairs the results. Both fields are readonly and assigned once in the constructor, so
 * an instance carries no state from one call to the next.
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
internal sealed class ConcurrentRemoveVsSetReferenceIdInDictionaryConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	RemoveVsSetReferenceIdInDictionaryConflict,
	RemoveVsSetReferenceIdInDictionaryConflictData>
{
	/// <summary>
	/// Converts the other side's set operation; its generic arguments fix which operation class it
	/// accepts and which data type it returns.
	/// </summary>
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> _removeOperationDataProvider;

	public ConcurrentRemoveVsSetReferenceIdInDictionaryConflictDataProvider(IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<Core.Operations.RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> removeOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull(removeOperationDataProvider);
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
		_removeOperationDataProvider = removeOperationDataProvider;
	}

	/// <summary>
	/// The null checks run before any repository read, so a null conflict or read access fails
	/// before either provider is called.
	/// </summary>
	public RemoveVsSetReferenceIdInDictionaryConflictData GetData(IMergeRepositoryReadAccess readAccess, RemoveVsSetReferenceIdInDictionaryConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		// LocalOperation goes to the remove provider and OtherOperation to the set provider, and
		// the result takes the remove data first, matching the remove-then-set order of the
		// conflict type.
		var removeOperationData = _removeOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var setOperationData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);

		return new RemoveVsSetReferenceIdInDictionaryConflictData(removeOperationData, setOperationData);
	}
}
