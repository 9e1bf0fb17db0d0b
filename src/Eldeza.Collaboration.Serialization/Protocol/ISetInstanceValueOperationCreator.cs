using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Создаёт операцию записи значения экземпляра по значению, тип которого известен только во время выполнения
  /// </summary>
  internal interface ISetInstanceValueOperationCreator
  {
    /// <summary>
    /// Создаёт операцию
    /// </summary>
    SetInstanceValueOperation CreateOperation(InstanceFieldId fieldId, object newValue);
  }
}
