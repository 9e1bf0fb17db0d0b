/*
 * Handles operation id 1, whose payload is only the instance field id of the cleared value;
 * OperationsSerializer writes the start marker, the id and the end marker around this payload.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
  [AtomicOperationSerializer]
  internal sealed class ClearInstanceValueOperationSerializer : AtomicOperationSerializer<ClearInstanceValueOperation>
  {
    /// <summary>
    /// Id 1 must not be used by any other marked serializer, because OperationsSerializer builds a
    /// dictionary keyed by it.
    /// </summary>
    public ClearInstanceValueOperationSerializer() : base(1)
    {
    }

    public override Operation DeserializeOperation(IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      var instanceFieldId = dataStream.DeserializeInstanceFieldId();
      return new ClearInstanceValueOperation(instanceFieldId);
    }

    protected override void SerializeOperation(ClearInstanceValueOperation operation, IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      Guard.ThrowIf.Argument.IsNull(operation, "operation");
      dataStream.SerializeInstanceFieldId(operation.FieldId);
    }
  }
}
