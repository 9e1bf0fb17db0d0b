/*
 * Converts an operation that adds a referenced object id to a collection field to and from an
 * IDataStream. Serialization writes the owner id, then the referenced id, then the field id.
 * Deserialization reads the same three values in that order, so the two methods must change
 * together.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class InsertReferenceIdToCollectionOperationSerializer : AtomicOperationSerializer<AddReferenceIdToCollectionOperation>
    {
        public InsertReferenceIdToCollectionOperationSerializer() : base((byte)Protocol.OperationId.InsertReferenceIdToCollection) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var objectId = dataStream.DeserializeRepositoryObjectId();
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            // The field id is read back as a collection field id although it is written with
            // SerializeDataFieldId. The constructor takes the values in owner, field, referenced
            // order, which differs from the stream order.
            var fieldId = dataStream.DeserializeDataReferenceCollectionFieldId();
            return new AddReferenceIdToCollectionOperation(objectId, fieldId, referencedId);
        }

        protected override void SerializeOperation(AddReferenceIdToCollectionOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeRepositoryObjectId(operation.CollectionOwnerId);
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
            dataStream.SerializeDataFieldId(operation.CollectionFieldId);
        }
    }
}
