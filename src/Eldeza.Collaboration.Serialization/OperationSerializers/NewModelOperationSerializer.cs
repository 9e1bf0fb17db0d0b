/*
 * Carries a new-model operation across an IDataStream as a single model id with no other payload.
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
    internal sealed class NewModelOperationSerializer : AtomicOperationSerializer<NewModelOperation>
    {
        public NewModelOperationSerializer() : base((byte)Protocol.OperationId.NewModel) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The model id is the entire payload, so one read is enough to build the operation.
            return new NewModelOperation(dataStream.DeserializeModelId());
        }

        protected override void SerializeOperation(NewModelOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            // This is the counterpart of DeserializeModelId. Any value added here must also be
            // read in DeserializeOperation at the same position.
            dataStream.SerializeModelId(operation.ModelId);
        }
    }
}
