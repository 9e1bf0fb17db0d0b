/*
 * Bundles a remove-from-collection operation with the repository data of the collection's owner
 * and of the referenced object. Both data arguments must be non-null. The base constructor runs
 * first, so a null operation fails there before the data guards are reached.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

public sealed class RemoveReferenceIdFromCollectionOperationData : OperationData<RemoveReferenceIdFromCollectionOperation> {
	public RemoveReferenceIdFromCollectionOperationData(RemoveReferenceIdFromCollectionOperation operation,
		IRepositoryObjectData collectionOwnerData,
		IRepositoryObjectData referencedObjectData)
		: base(operation) {
		Guard.ThrowIf.Argument.IsNull(referencedObjectData);
		Guard.ThrowIf.Argument.IsNull(collectionOwnerData);
		Guard.ThrowIf.Argument.IsNull(operation);

		CollectionOwnerData      = collectionOwnerData;
		// The field id is read from the operation rather than passed in, so it cannot disagree
		// with it.
		this.CollectionFieldId   = operation.CollectionFieldId;
		this.ReferencedObjectData = referencedObjectData;
	}

	public IRepositoryObjectData CollectionOwnerData { get; }

	public DataReferenceCollectionFieldId CollectionFieldId { get; }

	public IRepositoryObjectData ReferencedObjectData { get; }
}
