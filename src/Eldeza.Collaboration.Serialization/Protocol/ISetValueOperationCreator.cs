using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Создаёт операцию записи значения по значению, тип которого известен только во время выполнения
  /// </summary>
  internal interface ISetValueOperationCreator
  {
    /// <summary>
    /// Создаёт операцию
    /// </summary>
    SetValueOperation CreateOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, object newValue);
  }
}
