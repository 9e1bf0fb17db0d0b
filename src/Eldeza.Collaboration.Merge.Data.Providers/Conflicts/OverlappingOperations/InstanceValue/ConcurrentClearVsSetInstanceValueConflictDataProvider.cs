/*
 * Builds the data for a conflict in which the local side cleared an instance value while the other
 * side set it. GetData checks its arguments, then asks the clear-operation provider for the local
 * operation's data and the set-operation provider for the other operation's data. Both lookups use
 * the same repository read access, and the two results are combined into a
 * ClearVsSetInstanceValueConflictData. The class holds no state beyond the two injected providers.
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
internal sealed class ConcurrentClearVsSetInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		ClearVsSetInstanceValueConflict,
		ClearVsSetInstanceValueConflictData>
{
	/// <summary>
	/// Resolves data for the other side's set operation.
	/// </summary>
	private readonly IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> _setOperationDataProvider;
	/// <summary>
	/// Resolves data for the local side's clear operation.
	/// </summary>
	private readonly IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> _clearOperationDataProvider;

	public ConcurrentClearVsSetInstanceValueConflictDataProvider(
		IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> clearOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData>>(clearOperationDataProvider, nameof(clearOperationDataProvider));
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData>>(setOperationDataProvider, nameof(setOperationDataProvider));
		_setOperationDataProvider = setOperationDataProvider;
		_clearOperationDataProvider = clearOperationDataProvider;
	}

	public ClearVsSetInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, ClearVsSetInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull<ClearVsSetInstanceValueConflict>(conflict, nameof(conflict));
		Guard.ThrowIf.Argument.IsNull<IMergeRepositoryReadAccess>(readAccess, nameof(readAccess));
		// Operation providers take the operation first and the read access second, the reverse of
		// this method's parameter order. The local clear is read before the other side's set, so
		// if the first lookup throws, the second never runs.
		var localOperationData = _clearOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherOperationData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		// Data is passed local first and other second, matching the conflict's LocalOperation and
		// OtherOperation.
		return new ClearVsSetInstanceValueConflictData(localOperationData, otherOperationData);
	}
}
