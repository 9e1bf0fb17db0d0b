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
internal sealed class ConcurrentSetVsSetInstanceValueConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	SetVsSetInstanceValueConflict,
	SetVsSetInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> _setOperationDataProvider;

	public ConcurrentSetVsSetInstanceValueConflictDataProvider(IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> setOperationDataProvider)
	{
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
	}

	public SetVsSetInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		var localSetData = _setOperationDataProvider.GetData(conflict.LocalOperation, readAccess);
		var otherSetData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);

		return new SetVsSetInstanceValueConflictData(localSetData, otherSetData);
	}
}
