/*
 * Base for providers that hand an operation's data request to one of several helpers, chosen by
 * data type. The constructor flattens each helper's HandledDataTypes into a fixed dictionary from
 * data type to helper. GetData asks the subclass's GetDataType for the key, looks up the helper,
 * and returns that helper's result for the same operation and readAccess.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType;

internal abstract class ConcurrentSpecificOperationDataProvider<TOperation, TOperationData> :
    IConcurrentSpecificOperationDataProvider<TOperation, TOperationData>
    where TOperationData : IOperationData<TOperation> where TOperation : Operation {
    /// <summary>
    /// Filled once in the constructor and never changed, so GetData only reads it.
    /// </summary>
    private readonly ConstantDictionary<DataTypeId, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<TOperation, TOperationData>> _providerByDataType;

    protected abstract DataTypeId GetDataType(
        TOperation operation,
        IMergeRepositoryReadAccess readAccess);

    protected ConcurrentSpecificOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<TOperation, TOperationData>> internalProviders) {
        ThrowIf.Argument.IsNull(internalProviders, nameof(internalProviders));
        // The first pass counts all listed data types to size the builder; for example, helpers
        // handling 2 and 3 types give a capacity of 5.
        int capacity = 0;
        foreach (var internalProvider in internalProviders.ToReadOnly()) {
            capacity += internalProvider.HandledDataTypes.Count;
        }
        var builder = ConstantDictionary.CreateBuilder<DataTypeId, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<TOperation, TOperationData>>(capacity);
        foreach (var internalProvider in internalProviders.ToReadOnly()) {
            foreach (var dataType in internalProvider.HandledDataTypes.ToReadOnly()) {
                builder.Add(dataType, internalProvider);
            }
        }
        // After this the table is constant; helpers added to the list later are not seen.
        _providerByDataType = builder.MoveToConstant();
    }

    /// <summary>
    /// The operation goes to the helper registered for the data type its subclass reads.
    /// </summary>
    public TOperationData GetData(TOperation operation, IMergeRepositoryReadAccess readAccess) {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(operation, nameof(operation));
        // GetDataType runs first, then the table lookup, and only then the helper's GetData with
        // the unchanged arguments.
        return _providerByDataType[GetDataType(operation, readAccess)].GetData(operation, readAccess);
    }
}
