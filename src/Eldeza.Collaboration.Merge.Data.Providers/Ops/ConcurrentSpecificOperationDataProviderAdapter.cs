/*
 * Adapts a typed IConcurrentSpecificOperationDataProvider<TOperation, TOperationData> to the
 * non-generic adapter interface. It exposes TOperation as OperationType, so the provider can be
 * stored in a dictionary keyed by type and called with a plain Operation.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

internal sealed class ConcurrentSpecificOperationDataProviderAdapter<TOperation, TOperationData> : IConcurrentSpecificOperationDataProviderAdapter
    where TOperation : Operation
    where TOperationData : IOperationData<TOperation>
{
    private readonly IConcurrentSpecificOperationDataProvider<TOperation, TOperationData> _dataProvider;


    public ConcurrentSpecificOperationDataProviderAdapter( IConcurrentSpecificOperationDataProvider<TOperation, TOperationData> dataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( dataProvider );

        _dataProvider = dataProvider;
    }

    public Type OperationType => typeof(TOperation);

    public IOperationData GetData( Operation operation, IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( operation );

        // The cast throws InvalidCastException if operation is not a TOperation; matching
        // OperationType before calling avoids this.
        return _dataProvider.GetData( ( TOperation )operation, readAccess );
    }
}
