/*
 * Chooses the helper for SetRootObjectInModelOperation data by the data type of the root object
 * the operation sets, read through the merge read access. The base class owns the table from data
 * type to helper and the GetData entry point.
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
internal sealed class ConcurrentSetRootObjectInModelOperationDataProvider :
    ConcurrentSpecificOperationDataProvider<SetRootObjectInModelOperation,
                                            SetRootObjectInModelOperationData> {
    /// <summary>
    /// The helpers are handed straight to the base constructor, which indexes them by their handled
    /// data types.
    /// </summary>
    public ConcurrentSetRootObjectInModelOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>> internalProviders)
        : base(internalProviders) {
        ThrowIf.Argument.IsNull(internalProviders, nameof(internalProviders));
    }

    protected override DataTypeId GetDataType(
            SetRootObjectInModelOperation operation,
            IMergeRepositoryReadAccess readAccess) {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(operation, nameof(operation));
        // RootObject is wrapped as an InstanceId and its data type is read from
        // readAccess.DataAccess, so the chosen helper follows the repository state that readAccess
        // exposes.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.RootObject));
    }
}
