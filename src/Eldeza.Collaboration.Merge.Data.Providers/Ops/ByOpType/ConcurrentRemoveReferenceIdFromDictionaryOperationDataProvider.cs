/*
 * Resolves the data type of a remove-reference-from-dictionary operation from the instance that
 * owns the dictionary, read through repository data access. The internal provider list is passed
 * unchanged to the generic base class.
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
        ConcurrentRemoveReferenceIdFromDictionaryOperationDataProvider : ConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation,
                                                                                 RemoveReferenceIdFromDictionaryOperationData>
{
    public ConcurrentRemoveReferenceIdFromDictionaryOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromDictionaryOperation,
                RemoveReferenceIdFromDictionaryOperationData>> internalProviders )
            : base( internalProviders )
    {
        // Runs after the base constructor has received the list.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( RemoveReferenceIdFromDictionaryOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // DictionaryOwnerId is the key here, the dictionary counterpart of CollectionOwnerId in
        // the collection providers; it is wrapped as an InstanceId for the lookup.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.DictionaryOwnerId));
    }
}
