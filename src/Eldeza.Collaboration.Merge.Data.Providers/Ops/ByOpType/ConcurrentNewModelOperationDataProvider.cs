/*
 * Finds the data type of a new-model operation in two repository reads: first the root model id
 * for the operation's model, then the data type of that root object. The provider list goes
 * unchanged to the base class.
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
        ConcurrentNewModelOperationDataProvider : ConcurrentSpecificOperationDataProvider<NewModelOperation,
                                                          NewModelOperationData>
{
    public ConcurrentNewModelOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation,
                NewModelOperationData>> internalProviders )
            : base( internalProviders )
    {
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( NewModelOperation operation, IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The operation's ModelId is not typed directly; it is first mapped to its root model's
        // repository object id.
        var repositoryObjectId = readAccess.DataAccess.GetRootModelId( operation.ModelId );

        // That root id, as an InstanceId, is what the data-type lookup keys on.
        return readAccess.DataAccess.GetDataTypeId(new InstanceId(repositoryObjectId));
    }
}
