using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Создаёт операцию удаления ссылки из словаря по значению, тип которого известен только во время выполнения
  /// </summary>
  internal interface IRemoveReferenceIdFromDictionaryOperationCreator
  {
    /// <summary>
    /// Создаёт операцию
    /// </summary>
    RemoveReferenceIdFromDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key);
  }
}
