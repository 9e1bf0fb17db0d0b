/*
 * Builds the data for a conflict in which the local side set an instance value and then cleared
 * it, while the other side set it. GetData makes three lookups through two injected operation
 * providers, all with the same read access. The set provider is used twice, for the local set that
 * preceded the clear and for the other side's set. The clear provider is used once, for the local
 * clear, and the three results go into one SetClearVsSetInstanceValueConflictData.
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
internal sealed class ConcurrentSetClearVsSetInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetClearVsSetInstanceValueConflict,
		SetClearVsSetInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> _clearOperationDataProvider;

	public ConcurrentSetClearVsSetInstanceValueConflictDataProvider(
		IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> clearOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData>>(clearOperationDataProvider, nameof(clearOperationDataProvider));
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData>>(setOperationDataProvider, nameof(setOperationDataProvider));
		_setOperationDataProvider = setOperationDataProvider;
		_clearOperationDataProvider = clearOperationDataProvider;
	}

	/// <summary>
	/// Example: a local Set followed by a Clear, against the other side's Set, gives the set
	/// provider two calls and the clear provider one.
	/// </summary>
	public SetClearVsSetInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetClearVsSetInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull<SetClearVsSetInstanceValueConflict>(conflict, nameof(conflict));
		Guard.ThrowIf.Argument.IsNull<IMergeRepositoryReadAccess>(readAccess, nameof(readAccess));
		// The preceding local set is fetched first, then the local clear, then the other set. If
		// any lookup throws, the later ones are skipped and no conflict data is built.
		var localSetPrecedingClearOperationData = _setOperationDataProvider.GetData(
			conflict.LocalSetPrecedingClear,
			readAccess);
		var localOperationData = _clearOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherOperationData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		// The constructor order differs from the fetch order: local clear, then other set, with
		// the preceding local set last.
		return new SetClearVsSetInstanceValueConflictData(
			localOperationData,
			otherOperationData,
			localSetPrecedingClearOperationData);
	}
}
