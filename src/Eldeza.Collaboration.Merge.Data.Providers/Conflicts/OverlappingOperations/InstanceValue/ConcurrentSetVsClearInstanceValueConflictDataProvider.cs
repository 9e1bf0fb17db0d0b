/*
 * Builds the data for a conflict in which the local side set an instance value and the other side
 * cleared it, the mirror of the clear-versus-set case. GetData checks both arguments, gets the
 * local operation's data from the set-operation provider and the other operation's data from the
 * clear-operation provider. Both lookups use the same read access, and the results are returned
 * together in a SetVsClearInstanceValueConflictData. The provider keeps no state besides those two
 * dependencies.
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
internal sealed class ConcurrentSetVsClearInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetVsClearInstanceValueConflict,
		SetVsClearInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> _clearOperationDataProvider;

	public ConcurrentSetVsClearInstanceValueConflictDataProvider(
		IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData> clearOperationDataProvider)
	{
		// The clear provider is checked before the set provider, the reverse of the parameter
		// order, so if both are null the first failing check concerns clearOperationDataProvider.
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,ClearInstanceValueOperationData>>(clearOperationDataProvider, nameof(clearOperationDataProvider));
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData>>(setOperationDataProvider, nameof(setOperationDataProvider));
		_setOperationDataProvider = setOperationDataProvider;
		_clearOperationDataProvider = clearOperationDataProvider;
	}

	public SetVsClearInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsClearInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull<SetVsClearInstanceValueConflict>(conflict, nameof(conflict));
		Guard.ThrowIf.Argument.IsNull<IMergeRepositoryReadAccess>(readAccess, nameof(readAccess));
		// The set provider serves the local side and the clear provider the other side, the
		// reverse of ClearVsSet. The local lookup runs first, so if it throws the other side is
		// never read.
		var localOperationData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherOperationData = _clearOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		// Local data comes first and other data second in the result.
		return new SetVsClearInstanceValueConflictData(localOperationData, otherOperationData);
	}
}
