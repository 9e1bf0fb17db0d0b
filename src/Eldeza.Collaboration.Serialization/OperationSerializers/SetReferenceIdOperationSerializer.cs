/*
 * Converts an operation that sets a single reference field to and from an IDataStream. The layout
 * is object id, then a nullable referenced id, then the field id.
 */
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class SetReferenceIdOperationSerializer : AtomicOperationSerializer<SetReferenceIdOperation>
    {
        public SetReferenceIdOperationSerializer() : base((byte)Protocol.OperationId.SetReferenceId) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var objectId = dataStream.DeserializeRepositoryObjectId();
            // The nullable read lets an operation whose ReferencedId is null round-trip. It pairs
            // with SerializeNullableRepositoryObjectId; using the plain form on only one side
            // would shift every later value.
            var referencedId = dataStream.DeserializeNullableRepositoryObjectId();
            // The field id is read as a reference field id, and the constructor takes it before
            // the referenced id.
            var fieldId = dataStream.DeserializeDataReferenceFieldId();
            return new SetReferenceIdOperation(objectId, fieldId, referencedId);
        }

        protected override void SerializeOperation(SetReferenceIdOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeRepositoryObjectId(operation.ObjectId);
            dataStream.SerializeNullableRepositoryObjectId(operation.ReferencedId);
            dataStream.SerializeDataFieldId(operation.FieldId);
        }
    }
}
