using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Operations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Providers.Instances;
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
internal sealed class ConcurrentSetVsClearInstanceValueConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<
	SetVsClearInstanceValueConflict,
	SetVsClearInstanceValueConflictData>
{
	private readonly IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> _setOperationDataProvider;

#pragma warning disable IDE0060 // Remove unused parameter
	public ConcurrentSetVsClearInstanceValueConflictDataProvider(IConcurrentSpecificInstanceDataProvider instanceProvider,
		IConcurrentSpecificOperationDataProvider<Core.Operations.InstanceValue.SetInstanceValueOperation, SetInstanceValueOperationData> setOperationDataProvider)
#pragma warning restore IDE0060 // Remove unused parameter
	{
		Guard.ThrowIf.Argument.IsNull(setOperationDataProvider);

		_setOperationDataProvider = setOperationDataProvider;
	}

	public SetVsClearInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsClearInstanceValueConflict conflict)
	{
		Guard.ThrowIf.Argument.IsNull(conflict);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		var otherSetData = _setOperationDataProvider.GetData(conflict.OtherOperation, readAccess);
		return new SetVsClearInstanceValueConflictData(new ClearInstanceValueOperationData(conflict.LocalOperation.InstanceValue.Instance, conflict.LocalOperation.InstanceValue.ValueType), otherSetData);
	}
}
