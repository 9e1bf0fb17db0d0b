/*
 * Round-trips an operation that sets the opened flag of an instance field through an IDataStream,
 * as the instance field id followed by a bool.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class SetInstanceValueOpenedOperationSerializer : AtomicOperationSerializer<SetInstanceValueOpenedOperation>
    {
        public SetInstanceValueOpenedOperationSerializer() : base((byte)Protocol.OperationId.SetInstanceValueOpened) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var fieldId = dataStream.DeserializeInstanceFieldId();
            // The flag is read after the field id to mirror the write order in SerializeOperation.
            // Both true and false round-trip unchanged.
            var isOpen = dataStream.DeserializeBool();
            return new SetInstanceValueOpenedOperation(fieldId, isOpen);
        }

        protected override void SerializeOperation(SetInstanceValueOpenedOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeInstanceFieldId(operation.FieldId);
            dataStream.SerializeBool(operation.IsOpen);
        }
    }
}
