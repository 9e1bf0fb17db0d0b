namespace Eldeza.ModelsRepository.DataProvider;
/// <summary>
/// Field holding a collection of references, each of the given element type.
/// </summary>
public interface IDataReferenceCollectionFieldDescriptor: IDataFieldDescriptor
{
    /// <summary>
    /// Тип элемента коллеции
    /// </summary>
    Type ElementType { get; }

    /// <summary>
    /// Идентификатор поля
    /// </summary>
    DataReferenceCollectionFieldId FieldId { get; }
}
