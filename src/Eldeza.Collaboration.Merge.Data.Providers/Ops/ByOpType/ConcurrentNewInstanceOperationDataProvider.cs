/*
 * Gives the data type of a new-instance operation, which carries its type itself, so the type is
 * read from the operation rather than from the repository.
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
internal sealed class ConcurrentNewInstanceOperationDataProvider : ConcurrentSpecificOperationDataProvider<NewInstanceOperation,
                                                                           NewInstanceOperationData>
{
    public ConcurrentNewInstanceOperationDataProvider(
            IReadOnlyList<IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation,
                NewInstanceOperationData>> internalProviders )
            : base( internalProviders )
    {
        // This guard follows the base call, which has already taken the list.
        Guard.ThrowIf.Argument.IsNull(internalProviders);
    }

    protected override DataTypeId GetDataType( NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(operation);

        // The type comes straight from operation.DataType, so only the operation is null-checked.
        return operation.DataType;
    }
}
