/*
 * Declares a typed contract for building data from one operation type, extending a non-generic
 * base contract. It also declares an adapter contract that reports the handled operation Type and
 * accepts any Operation, returning the untyped IOperationData.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

public interface IConcurrentSpecificOperationDataProvider<TOperation, TOperationData> :
	IConcurrentSpecificOperationDataProvider
	where TOperation : Operation
	where TOperationData : IOperationData<TOperation>
{
	TOperationData GetData(TOperation operation, IMergeRepositoryReadAccess readAccess);
}

internal interface IConcurrentSpecificOperationDataProviderAdapter
{
	Type OperationType { get; }

	IOperationData GetData(Operation operation, IMergeRepositoryReadAccess readAccess);
}
