/*
 * Typed contract for building data from one operation type. It inherits the list of handled data
 * types, so a single provider states both which data types it covers and how it builds the
 * operation data.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;

internal interface
	IConcurrentDataProviderForSpecificOperationOnSpecificDataType<TOperation, TOperationData> :
	IConcurrentDataProviderForOperationsOnSpecificDataType
	where TOperation : Operation
	where TOperationData : IOperationData<TOperation>
{
	TOperationData GetData(
		TOperation operation,
		IMergeRepositoryReadAccess readAccess);
}
