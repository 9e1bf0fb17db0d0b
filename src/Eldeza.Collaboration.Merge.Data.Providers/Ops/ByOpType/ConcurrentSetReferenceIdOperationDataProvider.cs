/*
 * Routes SetReferenceIdOperation data requests to a helper chosen by the data type of the object
 * the operation targets. The base class builds the data-type table from the injected helpers and
 * calls GetDataType on each GetData.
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
internal sealed class ConcurrentSetReferenceIdOperationDataProvider :
    ConcurrentSpecificOperationDataProvider<SetReferenceIdOperation, SetReferenceIdOperationData> {
    /// <summary>
    /// The base constructor runs before this body and rejects a null list itself, so its check is
    /// the one that fires first.
    /// </summary>
    public ConcurrentSetReferenceIdOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData>> internalProviders)
        : base(internalProviders) {
        ThrowIf.Argument.IsNull(internalProviders, nameof(internalProviders));
    }

    /// <summary>
    /// Looks up the data type of the instance named by ObjectId; the base GetData has already
    /// rejected null arguments before calling here.
    /// </summary>
    protected override DataTypeId GetDataType(
            SetReferenceIdOperation operation,
            IMergeRepositoryReadAccess readAccess) {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(operation, nameof(operation));
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.ObjectId));
    }
}
