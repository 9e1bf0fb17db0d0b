/*
 * Captures what removing a dictionary reference entry needs: the owner's repository data plus the
 * field id, key type and key. The last three are copied from the operation at construction. Only
 * the owner data is required.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

public sealed class RemoveReferenceIdFromDictionaryOperationData
	: OperationData<RemoveReferenceIdFromDictionaryOperation> {
	public RemoveReferenceIdFromDictionaryOperationData(RemoveReferenceIdFromDictionaryOperation operation,
		IRepositoryObjectData ownerData) : base(operation) {
		Guard.ThrowIf.Argument.IsNull(ownerData);

		Guard.ThrowIf.Argument.IsNull(operation);

		this.OwnerData = ownerData;
		this.FieldId   = operation.FieldId;
		this.KeyType   = operation.KeyType;
		// The key may be null. KeyType is stored alongside it, so the key's type stays known even
		// when the key is null.
		this.Key       = operation.Key;
	}

	public IRepositoryObjectData OwnerData { get; }

	public DataReferenceDictionaryFieldId FieldId { get; }

	public Type KeyType { get; }

	public Object? Key { get; }
}
