/*
 * Routes SetReferenceIdToDictionaryOperation data requests by the data type of the dictionary's
 * owner instance. Helpers are registered in the base class by the data types they list, and this
 * class only supplies the key.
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
internal sealed class ConcurrentSetReferenceIdToDictionaryOperationDataProvider :
    ConcurrentSpecificOperationDataProvider<SetReferenceIdToDictionaryOperation,
                                            SetReferenceIdToDictionaryOperationData> {
    public ConcurrentSetReferenceIdToDictionaryOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperationData>> internalProviders)
        : base(internalProviders) {
        ThrowIf.Argument.IsNull(internalProviders, nameof(internalProviders));
    }

    /// <summary>
    /// The key is DictionaryOwnerId wrapped as an InstanceId, so two operations on dictionaries
    /// whose owners have different data types go to different helpers.
    /// </summary>
    protected override DataTypeId GetDataType(
            SetReferenceIdToDictionaryOperation operation,
            IMergeRepositoryReadAccess readAccess) {
        // readAccess is checked before operation, so with both null the error names readAccess.
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(operation, nameof(operation));
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.DictionaryOwnerId));
    }
}
