using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

/// <summary>
/// The rest of the operation data provider: an operation goes to the provider of its non-generic
/// type (a <c>SetValueOperation&lt;T&gt;</c> to the provider of <c>SetValueOperation</c>).
/// </summary>
internal sealed partial class ConcurrentOperationDataProvider
{
    public IOperationData GetData(Operation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return _providers[operation.GetNonGenericType()].GetData(operation, readAccess);
    }
}
