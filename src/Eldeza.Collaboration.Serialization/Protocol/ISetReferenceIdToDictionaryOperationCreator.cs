using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Создаёт операцию записи ссылки в словарь по значению, тип которого известен только во время выполнения
  /// </summary>
  internal interface ISetReferenceIdToDictionaryOperationCreator
  {
    /// <summary>
    /// Создаёт операцию
    /// </summary>
    SetReferenceIdToDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key, RepositoryObjectId referencedId);
  }
}
