/*
 * Gathers everything needed to set a dictionary reference entry: owner data, referenced object
 * data, and the field id, key type and key copied from the operation. Both data arguments must be
 * non-null.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

public sealed class SetReferenceIdToDictionaryOperationData : OperationData<SetReferenceIdToDictionaryOperation> {
	public SetReferenceIdToDictionaryOperationData(SetReferenceIdToDictionaryOperation operation,
		IRepositoryObjectData ownerData,
		IRepositoryObjectData referencedObjectData) : base(operation) {
		Guard.ThrowIf.Argument.IsNull(referencedObjectData);
		Guard.ThrowIf.Argument.IsNull(ownerData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.OwnerData             = ownerData;
		this.FieldId              = operation.FieldId;
		this.KeyType              = operation.KeyType;
		this.Key                  = operation.Key;
		this.ReferencedObjectData = referencedObjectData;
	}

	public IRepositoryObjectData OwnerData { get; }

	public DataReferenceDictionaryFieldId FieldId { get; }

	public Type KeyType { get; }

	public Object? Key { get; }

	/// <summary>
	/// The property is declared nullable, but the constructor guard means it is never null on
	/// instances built through this constructor.
	/// </summary>
	public IRepositoryObjectData? ReferencedObjectData { get; }
}
