using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор атомарных операций
  /// </summary>
  public interface IOperationsSerializer
  {
    /// <summary>
    /// Десериализует атомарную операцию из потока данных
    /// </summary>
    Operation DeserializeOperation(IDataStream dataStream);

    /// <summary>
    /// Сериализует атомарную операцию в поток данных
    /// </summary>
    void SerializeOperation(Operation operation, IDataStream dataStream);
  }
}
