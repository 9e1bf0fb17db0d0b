/*
 * Writes a new-instance operation to an IDataStream as its repository object id followed by its
 * data type id, and rebuilds it by reading the two in that order.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class NewInstanceOperationSerializer : AtomicOperationSerializer<NewInstanceOperation>
    {
        public NewInstanceOperationSerializer() : base((byte)Protocol.OperationId.NewInstance) { }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var objectId = dataStream.DeserializeRepositoryObjectId();
            // This read must stay second because SerializeOperation writes the data type after the
            // object id. Reading them the other way round would misread both values.
            var dataTypeId = dataStream.DeserializeDataTypeId();
            return new NewInstanceOperation(objectId, dataTypeId);
        }

        protected override void SerializeOperation(NewInstanceOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeRepositoryObjectId(operation.RepositoryObjectId);
            dataStream.SerializeDataTypeId(operation.DataType);
        }
    }
}
