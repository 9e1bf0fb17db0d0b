/*
 * Builds the data for a conflict in which the local side set an instance value while the other
 * side set it and then cleared it, the mirror of the set-clear-versus-set case. GetData reads the
 * local set, the other side's preceding set and the other side's clear. It does this through two
 * injected operation providers, all with the same read access, and packs the results into a
 * SetVsSetClearInstanceValueConflictData. The set provider handles two of the three lookups.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue;

/// <summary>
/// Предоставитель данных об одновременном SetInstanceValueOperation'е и ClearInstanceValueOperation'е.
/// </summary>
/// <remarks>Instance per lifetime scope (<see cref="IMergeSessionLifetimeTag"/>).</remarks>
[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetVsSetClearInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetVsSetClearInstanceValueConflict,
		SetVsSetClearInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> _clearOperationDataProvider;

	public ConcurrentSetVsSetClearInstanceValueConflictDataProvider(
		IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> clearOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData>>(clearOperationDataProvider, nameof(clearOperationDataProvider));
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData>>(setOperationDataProvider, nameof(setOperationDataProvider));
		_setOperationDataProvider = setOperationDataProvider;
		_clearOperationDataProvider = clearOperationDataProvider;
	}

	/// <summary>
	/// Each call does three lookups in sequence; if one throws, the later ones are skipped.
	/// </summary>
	public SetVsSetClearInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetClearInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull<SetVsSetClearInstanceValueConflict>(conflict, nameof(conflict));
		Guard.ThrowIf.Argument.IsNull<IMergeRepositoryReadAccess>(readAccess, nameof(readAccess));
		var localOperationData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		// OtherSetPrecedingClear is the other side's set that came before its clear. It goes
		// through the set provider, so a second set lookup happens here, before the clear is read.
		var otherSetPrecedingClearOperationData = _setOperationDataProvider.GetData(
			conflict.OtherSetPrecedingClear,
			readAccess);
		var otherOperationData = _clearOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		// Arguments follow the order local, other clear, then the preceding other set. This is the
		// same shape as the SetClearVsSet data, with the roles of the two sides exchanged.
		return new SetVsSetClearInstanceValueConflictData(
			localOperationData,
			otherOperationData,
			otherSetPrecedingClearOperationData);
	}
}
