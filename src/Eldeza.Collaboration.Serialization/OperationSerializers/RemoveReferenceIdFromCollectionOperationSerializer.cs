/*
 * Encodes an operation that removes a referenced object id from a collection field, and decodes it
 * from an IDataStream. The stream layout is owner id, field id, referenced id. This differs from
 * the insert serializer's owner, referenced, field layout, so the two cannot share read code.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class RemoveReferenceIdFromCollectionOperationSerializer : AtomicOperationSerializer<RemoveReferenceIdFromCollectionOperation>
    {
        public RemoveReferenceIdFromCollectionOperationSerializer() : base((byte)Protocol.OperationId.RemoveReferenceIdFromCollection) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var objectId = dataStream.DeserializeRepositoryObjectId();
            // The field id is read as a collection field id to suit the operation's constructor,
            // even though the writer uses SerializeDataFieldId.
            var fieldId = dataStream.DeserializeDataReferenceCollectionFieldId();
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            return new RemoveReferenceIdFromCollectionOperation(objectId, fieldId, referencedId);
        }

        protected override void SerializeOperation(RemoveReferenceIdFromCollectionOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeRepositoryObjectId(operation.CollectionOwnerId);
            dataStream.SerializeDataFieldId(operation.CollectionFieldId);
            // The referenced id is written last so its position matches the third read in
            // DeserializeOperation.
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
        }
    }
}
