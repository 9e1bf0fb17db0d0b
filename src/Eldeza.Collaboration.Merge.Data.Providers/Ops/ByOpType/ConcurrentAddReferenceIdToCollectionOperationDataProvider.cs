/*
 * Works out which data type an add-reference-to-collection operation targets, by reading the
 * stored type of the instance that owns the collection. The list of internal providers goes
 * unchanged to the generic base class, and this class adds only the data-type lookup.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType;

/// <summary>
/// One instance per lifetime scope tagged with IMergeSessionLifetimeTag.
/// </summary>
[ InstancePerMatchingLifetimeScope( typeof(IMergeSessionLifetimeTag) ) ]
internal sealed class
        ConcurrentAddReferenceIdToCollectionOperationDataProvider : ConcurrentSpecificOperationDataProvider<AddReferenceIdToCollectionOperation,
                                                                            AddReferenceIdToCollectionOperationData>
{
    public ConcurrentAddReferenceIdToCollectionOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation,
                AddReferenceIdToCollectionOperationData>> internalProviders )
            : base( internalProviders )
    {
        // This check runs only after base( internalProviders ) has taken the list, since the base
        // call always comes first.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( AddReferenceIdToCollectionOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // CollectionOwnerId is wrapped as an InstanceId, and its data type is read through the
        // repository's data access; both arguments are guarded before the read.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.CollectionOwnerId));
    }
}
