/*
 * Sends each atomic operation to the serializer registered for its type and frames it on the
 * stream as a start marker byte, the serializer's one-byte operation id, that serializer's
 * payload, and an end marker byte. Reading reverses this: the id picks the serializer from a
 * second lookup, and the end marker confirms the serializer consumed exactly its own payload. Both
 * lookups are built once in the constructor from the injected serializers.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор атомарных операций
  /// </summary>
  [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
  [LogCalls]
  internal sealed class OperationsSerializer : IOperationsSerializer
  {
    public OperationsSerializer(IEnumerable<IAtomicOperationSerializer> operationSerializers)
    {
      Guard.ThrowIf.Argument.IsNull(operationSerializers, "operationSerializers");

      // ToList enumerates the injected sequence once, so both dictionaries hold the same
      // serializer instances.
      var serializers = operationSerializers.ToList();
      // ToDictionary throws if two serializers share an OperationId or an OperationType, so each
      // id and each type must belong to exactly one serializer.
      _operationSerializersById = serializers.ToDictionary(serializer => serializer.OperationId, serializer => serializer);
      _operationSerializersByType = serializers.ToDictionary(serializer => serializer.OperationType, serializer => serializer);
    }

    /// <summary>
    /// Десериализует атомарную операцию из потока данных, указатель потока данных предполагается находящимся
    /// в начале сериализации атомарной операции
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных
    /// </param>
    /// <returns>
    /// Атомарная операция
    /// </returns>
    public Operation DeserializeOperation(IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");

      var firstByte = dataStream.DeserializeByte();
      // A wrong first byte means the stream is not positioned at the start of an operation, so
      // reading stops before any payload is interpreted.
      if (firstByte != OperationStartMagicNumber)
      {
        throw new System.ArgumentException($"Data is broken, start byte of operation {firstByte} is invalid");
      }
      var currentOperationId = dataStream.DeserializeByte();
      IAtomicOperationSerializer serializer;
      if (!_operationSerializersById.TryGetValue(currentOperationId, out serializer))
      {
        throw new System.ArgumentOutOfRangeException($"operationId {currentOperationId} is unknown");
      }
      
      var operation = serializer.DeserializeOperation(dataStream);
      // If a payload reader consumes too few or too many bytes, the byte found here is not the end
      // marker, and the error names that serializer.
      var lastByte = dataStream.DeserializeByte();
      if (lastByte != OperationEndMagicNumber)
      {
        throw new System.ArgumentException($"Deserializer {serializer.GetType()} read incorrect data," +
                                           $"end byte of operation {lastByte} is invalid");
      }

      return operation;
    }
    /// <summary>
    /// Сериализует атомарную операцию в поток данных, указатель потока данных предполагается находящимся
    /// в начале сериализации атомарной операции
    /// </summary>
    /// <param name="operation">
    /// Атомарная операция
    /// </param>
    /// <param name="dataStream">
    /// Поток данных
    /// </param>
    public void SerializeOperation(Operation operation, IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      Guard.ThrowIf.Argument.IsNull(operation, "operation");
      // The lookup key comes from GetNonGenericType and must equal some serializer's
      // OperationType, which is the typeof(T) of its generic base.
      var operationType = operation.GetNonGenericType();
      IAtomicOperationSerializer serializer;
      if (!_operationSerializersByType.TryGetValue(operationType, out serializer))
      {
        throw new System.ArgumentOutOfRangeException($"Operation {operationType} is unknown");
      }

      dataStream.SerializeByte(OperationStartMagicNumber);
      dataStream.SerializeByte(serializer.OperationId);
      serializer.SerializeOperation(operation, dataStream);
      dataStream.SerializeByte(OperationEndMagicNumber);
    }
    
    private readonly Dictionary<byte, IAtomicOperationSerializer> _operationSerializersById;
    private readonly Dictionary<System.Type, IAtomicOperationSerializer> _operationSerializersByType;
    private const byte OperationStartMagicNumber = 187;
    private const byte OperationEndMagicNumber = 171;
  }
}
