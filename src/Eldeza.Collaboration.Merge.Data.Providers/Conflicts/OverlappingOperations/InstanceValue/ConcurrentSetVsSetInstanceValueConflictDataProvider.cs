/*
 * Builds the data for a conflict in which both sides set the same instance value. Only the
 * set-operation provider is needed: GetData checks its arguments, then fetches the local
 * operation's data and the other operation's data through that provider with one read access. It
 * returns them together in a SetVsSetInstanceValueConflictData.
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
/// Предоставитель данных об одновременном SetInstanceValueOperation'е на SetInstanceValueOperation'е.
/// </summary>
/// <remarks>Instance per lifetime scope (<see cref="IMergeSessionLifetimeTag"/>).</remarks>
[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetVsSetInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetVsSetInstanceValueConflict,
		SetVsSetInstanceValueConflictData>
{
	/// <summary>
	/// The only dependency; it resolves both sides, since both conflicting operations are sets.
	/// </summary>
	private readonly IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> _setOperationDataProvider;

	public ConcurrentSetVsSetInstanceValueConflictDataProvider(
		IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData> setOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull<IConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,SetInstanceValueOperationData>>(setOperationDataProvider, nameof(setOperationDataProvider));
		_setOperationDataProvider = setOperationDataProvider;
	}

	public SetVsSetInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull<SetVsSetInstanceValueConflict>(conflict, nameof(conflict));
		Guard.ThrowIf.Argument.IsNull<IMergeRepositoryReadAccess>(readAccess, nameof(readAccess));
		// The provider takes the operation first and the read access second. The local lookup runs
		// first, so if it throws the other side is not read.
		var localOperationData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherOperationData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		// Local data first, other second.
		return new SetVsSetInstanceValueConflictData(localOperationData, otherOperationData);
	}
}
