/*
 * Resolves the data type of a remove-reference-from-collection operation by looking up the
 * instance that owns the collection in the repository. Apart from that lookup, it only hands the
 * internal provider list on to the generic base class.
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
/// One instance per merge-session lifetime scope.
/// </summary>
[ InstancePerMatchingLifetimeScope( typeof(IMergeSessionLifetimeTag) ) ]
internal sealed class
        ConcurrentRemoveReferenceIdFromCollectionOperationDataProvider : ConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromCollectionOperation,
                                                                                 RemoveReferenceIdFromCollectionOperationData>
{
    public ConcurrentRemoveReferenceIdFromCollectionOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation,
                RemoveReferenceIdFromCollectionOperationData>> internalProviders )
            : base( internalProviders )
    {
        // Runs after base( internalProviders ) has already taken the list.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( RemoveReferenceIdFromCollectionOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // This uses the same key as the add-to-collection provider, CollectionOwnerId, so adds and
        // removes on one owner resolve to the same data type.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.CollectionOwnerId));
    }
}
