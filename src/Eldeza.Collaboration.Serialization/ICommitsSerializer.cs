using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор коммитов
  /// </summary>
  public interface ICommitsSerializer
  {
    /// <summary>
    /// Сериализует коммит в поток данных
    /// </summary>
    void Serialize(IDataStream dataStream, Commit commit);

    /// <summary>
    /// Десериализует коммит из потока данных
    /// </summary>
    Commit Deserialize(IDataStream dataStream);
  }
}
