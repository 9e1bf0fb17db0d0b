using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.DataStream;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор веток
  /// </summary>
  [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
  [LogCalls]
  internal sealed class BranchesSerializer : IBranchesSerializer
  {
    /// <summary>
    /// Сериализует ветку в поток данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, в который будет сериализована ветка
    /// </param>
    /// <param name="branch">
    /// Ветка
    /// </param>
    public void Serialize(IDataStream dataStream, Branch branch)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      Guard.ThrowIf.Argument.IsNull(branch, "branch");

      // Field order here is the wire format: Deserialize reads the branch id first and then the
      // name, so the two methods must always change together.
      dataStream.SerializeBranchId(branch.Id);
      dataStream.SerializeString(branch.BranchName);
    }

    /// <summary>
    /// Десериализует ветку из потока данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, из которого будет десериализована ветка
    /// </param>
    /// <returns>
    /// Ветка
    /// </returns>
    public Branch Deserialize(IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");

      // Reads in exactly the order Serialize writes; a field out of place would shift every later
      // read in the stream.
      BranchId branchId = dataStream.DeserializeBranchId();
      string branchName = dataStream.DeserializeString();

      var branch = new Branch(branchId, branchName);

      return branch;
    }
  }
}
