/*
 * Declares two contracts. The first exposes the data field id a provider is bound to and is
 * covariant in that id type. The second adds a typed GetData for one operation type. The field id
 * type must be a DataFieldId that is equatable with itself, so a provider's FieldId can be
 * compared with another id of the same type by value.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

internal interface IConcurrentDataFieldIdProvider<out TFieldId>
	where TFieldId : DataFieldId, IEquatable<TFieldId>
{
	TFieldId FieldId { get; }
}

internal interface
	IConcurrentDataProviderForSpecificOperationOnSpecificDataField<TOperation, TOperationData, TFieldId> :
	IConcurrentDataFieldIdProvider<TFieldId>
	where TOperation : Operation
	where TOperationData : IOperationData<TOperation>
	where TFieldId : DataFieldId, IEquatable<TFieldId>
{
	TOperationData GetData(
		TOperation operation,
		IMergeRepositoryReadAccess readAccess);
}
