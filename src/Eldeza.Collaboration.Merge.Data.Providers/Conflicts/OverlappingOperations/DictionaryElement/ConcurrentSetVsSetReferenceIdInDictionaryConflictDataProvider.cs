/*
 * Builds the data for a conflict in which both sides set a reference id in the same dictionary.
 * One set-operation provider converts each side's operation, and the two results are paired with
 * the local side first and the other side second.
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
internal sealed class ConcurrentSetVsSetReferenceIdInDictionaryConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<SetVsSetReferenceIdInDictionaryConflict,
	SetVsSetReferenceIdInDictionaryConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> _setOperationDataProvider;

	public ConcurrentSetVsSetReferenceIdInDictionaryConflictDataProvider(IConcurrentSpecificOperationDataProvider<Core.Operations.SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData> setOperationDataProvider)
	{
		// One dependency is enough because both operations in this conflict are of the set type.
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
	}

	/// <summary>
	/// Both calls go to the same provider with the same read access. Because both data values share
	/// one type, swapping them in the constructor call would compile and reverse which side counts
	/// as local.
	/// </summary>
	public SetVsSetReferenceIdInDictionaryConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetReferenceIdInDictionaryConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		var localSetData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherSetData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);

		return new SetVsSetReferenceIdInDictionaryConflictData(localSetData, otherSetData);
	}
}
