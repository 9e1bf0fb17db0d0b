/*
 * Gathers the data for setting a reference field: the owner's repository data, the field id taken
 * from the operation, and the data of the referenced object. The owner is required.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

public sealed class SetReferenceIdOperationData : OperationData<SetReferenceIdOperation> {
	public SetReferenceIdOperationData(
		SetReferenceIdOperation operation,
		IRepositoryObjectData ownerData,
		IRepositoryObjectData? referencedObjectData)
		: base(operation) {
		Guard.ThrowIf.Argument.IsNull(ownerData);

		Guard.ThrowIf.Argument.IsNull(operation);

		this.OwnerData             = ownerData;
		this.FieldId              = operation.FieldId;
		// Unlike the owner, a null referenced object is accepted and stored as is, so consumers
		// must handle a null reference.
		this.ReferencedObjectData = referencedObjectData;
	}

	public IRepositoryObjectData OwnerData { get; }

	public DataReferenceFieldId FieldId { get; }

	public IRepositoryObjectData? ReferencedObjectData { get; }
}
