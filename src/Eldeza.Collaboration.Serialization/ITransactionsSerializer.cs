using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор транзакций коллаборации
  /// </summary>
  public interface ITransactionsSerializer
  {
    /// <summary>
    /// Сериализует транзакцию в поток данных
    /// </summary>
    void Serialize(IDataStream dataStream, Transaction transaction);

    /// <summary>
    /// Десериализует транзакцию из потока данных
    /// </summary>
    Transaction Deserialize(IDataStream dataStream);
  }
}
