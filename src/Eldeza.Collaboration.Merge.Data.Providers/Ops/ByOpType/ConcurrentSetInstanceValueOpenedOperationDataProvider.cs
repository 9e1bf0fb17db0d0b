/*
 * Resolves the data type of an opened set-instance-value operation from the data object that owns
 * the target field, read from the repository. The internal provider list goes unchanged to the
 * generic base class.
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
        ConcurrentSetInstanceValueOpenedOperationDataProvider : ConcurrentSpecificOperationDataProvider<SetInstanceValueOpenedOperation,
                                                                        SetInstanceValueOpenedOperationData>
{
    public ConcurrentSetInstanceValueOpenedOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation,
                SetInstanceValueOpenedOperationData>> internalProviders )
            : base( internalProviders )
    {
        // Runs after base( internalProviders ) has already taken the list.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( SetInstanceValueOpenedOperation operation,
                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // This follows the same FieldId.FamilyId.DataObjectId path as the clear and
        // set-instance-value providers, so all three resolve a field to its owning object's type.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(operation.FieldId.FamilyId.DataObjectId));
    }
}
