using Eldeza.Collaboration.Merge.Data.Conflicts;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Operations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;

using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.Interceptors;

using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue;

[InterceptorProxyClass]
[LoggerInterceptor(typeof(ILoggerFactory))]
#if NET7_0_OR_GREATER
[InstancePerMatchingLifetimeScope<IMergeSessionLifetimeTag>]
#else
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
#endif
internal sealed class ConcurrentSetVsSetClearInstanceValueConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	SetVsSetClearInstanceValueConflict,
	SetVsSetClearInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> _setOperationDataProvider;
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.ClearInstanceValueOperation, ClearInstanceValueOperationData> _clearOperationDataProvider;

	public ConcurrentSetVsSetClearInstanceValueConflictDataProvider(IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> setOperationDataProvider,
		IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.ClearInstanceValueOperation, ClearInstanceValueOperationData> clearOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);
		Guard.ThrowIf.Argument.IsNull(clearOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
		_clearOperationDataProvider = clearOperationDataProvider;
	}

	public SetVsSetClearInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetClearInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		var localSetData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherClearData = _clearOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		var otherSetPrecedingClearData = _setOperationDataProvider.GetData(conflict.OtherSetPrecedingClear, readAccess);

		return new SetVsSetClearInstanceValueConflictData(localSetData, otherClearData, otherSetPrecedingClearData);
	}
}
