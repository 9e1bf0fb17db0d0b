/*
 * Serializes an operation that sets a model's root object, carried as a single repository object
 * id.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class SetRootObjectInModelOperationSerializer : AtomicOperationSerializer<SetRootObjectInModelOperation>
    {
        public SetRootObjectInModelOperationSerializer() : base((byte)Protocol.OperationId.SetRootObjectInModel) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The root object id is the whole payload, so it feeds straight into the constructor.
            return new SetRootObjectInModelOperation(dataStream.DeserializeRepositoryObjectId());
        }

        protected override void SerializeOperation(SetRootObjectInModelOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            // This writes the single id that DeserializeOperation reads. Any added value must go
            // on both sides at the same position.
            dataStream.SerializeRepositoryObjectId(operation.RootObject);
        }
    }
}
