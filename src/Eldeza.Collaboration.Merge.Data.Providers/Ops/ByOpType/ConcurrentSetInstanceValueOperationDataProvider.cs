/*
 * Resolves the data type of a set-instance-value operation by reading, from the repository, the
 * type of the data object that owns the field being set. The internal provider list is passed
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
        ConcurrentSetInstanceValueOperationDataProvider : ConcurrentSpecificOperationDataProvider<SetInstanceValueOperation,
                                                                  SetInstanceValueOperationData>
{
    public ConcurrentSetInstanceValueOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation,
                SetInstanceValueOperationData>> internalProviders )
            : base( internalProviders )
    {
        // Runs after the base constructor has received the list.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( SetInstanceValueOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The owning data object's id is taken through FieldId.FamilyId.DataObjectId and wrapped
        // as an InstanceId for the type lookup.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.FieldId.FamilyId.DataObjectId));
    }
}
