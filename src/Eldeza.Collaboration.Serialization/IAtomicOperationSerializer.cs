using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор атомарных операций одного типа
  /// </summary>
  public interface IAtomicOperationSerializer
  {
    /// <summary>
    /// Номер операции в потоке данных
    /// </summary>
    byte OperationId { get; }

    /// <summary>
    /// Тип сериализуемой операции
    /// </summary>
    System.Type OperationType { get; }

    /// <summary>
    /// Десериализует операцию из потока данных
    /// </summary>
    Operation DeserializeOperation(IDataStream dataStream);

    /// <summary>
    /// Сериализует операцию в поток данных
    /// </summary>
    void SerializeOperation(Operation operation, IDataStream dataStream);
  }
}
