/*
 * Resolves the data type of a clear-instance-value operation from the data object that holds the
 * field being cleared, looked up in the repository. The internal provider list is passed straight
 * to the generic base class.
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
/// Lives once per merge-session lifetime scope.
/// </summary>
[ InstancePerMatchingLifetimeScope( typeof(IMergeSessionLifetimeTag) ) ]
internal sealed class
        ConcurrentClearInstanceValueOperationDataProvider : ConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation,
                                                                    ClearInstanceValueOperationData>
{
    public ConcurrentClearInstanceValueOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation,
                ClearInstanceValueOperationData>> internalProviders )
            : base( internalProviders )
    {
        // The base constructor has already received the list before this check runs.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( ClearInstanceValueOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // FieldId.FamilyId.DataObjectId leads from the cleared field to its owning data object,
        // whose id becomes the InstanceId for the type lookup.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.FieldId.FamilyId.DataObjectId));
    }
}
