/*
 * Picks the helper for SetValueOperation data from the data type of the object whose value is set.
 * It supplies only GetDataType; table building and dispatch stay in the base class.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetValueOperationDataProvider : ConcurrentSpecificOperationDataProvider<SetValueOperation,
                                                                                                        SetValueOperationData> {
    public ConcurrentSetValueOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>> internalProviders)
        : base(internalProviders) {
        ThrowIf.Argument.IsNull(internalProviders, nameof(internalProviders));
    }

    /// <summary>
    /// Uses ObjectId as the key, the same field ConcurrentSetReferenceIdOperationDataProvider uses,
    /// with readAccess checked before operation.
    /// </summary>
    protected override DataTypeId GetDataType(
            SetValueOperation operation,
            IMergeRepositoryReadAccess readAccess) {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(operation, nameof(operation));
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.ObjectId));
    }
}
