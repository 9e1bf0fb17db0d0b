namespace Eldeza.ModelsRepository.DataProvider;
/// <summary>
/// Field holding a dictionary of references; key and value types are described separately.
/// </summary>
public interface IDataReferenceDictionaryFieldDescriptor : IDataFieldDescriptor
{
    /// <summary>
    /// Тип ключей словаря
    /// </summary>
    Type KeyType { get; }

    /// <summary>
    /// Тип значений словаря
    /// </summary>
    Type ValueType { get; }

    /// <summary>
    /// Идентификатор поля
    /// </summary>
    DataReferenceDictionaryFieldId FieldId { get; }
}
