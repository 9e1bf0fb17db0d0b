using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор веток
  /// </summary>
  public interface IBranchesSerializer
  {
    /// <summary>
    /// Сериализует ветку в поток данных
    /// </summary>
    void Serialize(IDataStream dataStream, Branch branch);

    /// <summary>
    /// Десериализует ветку из потока данных
    /// </summary>
    Branch Deserialize(IDataStream dataStream);
  }
}
