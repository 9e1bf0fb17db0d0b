using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
  /// <summary>
  /// Base class for a serializer of one operation type: it holds the byte id written into the frame
  /// and maps the type to T.
  /// </summary>
  internal abstract class AtomicOperationSerializer<T> : IAtomicOperationSerializer where T : Operation
  {
    /// <summary>
    /// Идентификатор атомарной операции
    /// </summary>
    public byte OperationId { get; }
    /// <summary>
    /// Тип операции
    /// </summary>
    public System.Type OperationType => typeof(T);

    /// <summary>
    /// Десериализует атомарную операцию из потока данных, указатель потока данных предполагается находящимся
    /// в начале сериализации атомарной операции
    /// </summary>
    /// <param name="dataStream">Поток данных</param>
    /// <returns>Атомарная операция</returns>
    public abstract Operation DeserializeOperation(IDataStream dataStream);
    /// <summary>
    /// Сериализует атомарную операцию в поток данных, указатель потока данных предполагается находящимся
    /// в начале сериализации атомарной операции
    /// </summary>
    /// <param name="operation">Атомарная операция</param>
    /// <param name="dataStream">Поток данных</param>
    public void SerializeOperation(Operation operation, IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(operation, "operation");
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      // The cast throws InvalidCastException if the operation is not a T; OperationsSerializer
      // picks the serializer by the operation's type, so that normally matches.
      SerializeOperation((T)operation, dataStream);
    }

    protected abstract void SerializeOperation(T operation, IDataStream dataStream);

    /// <summary>
    /// The id is fixed by each subclass and must be unique among all registered serializers, or the
    /// OperationsSerializer constructor throws.
    /// </summary>
    protected AtomicOperationSerializer(byte operationId)
    {
      OperationId = operationId;
    }
  }
}
