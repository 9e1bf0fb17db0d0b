
namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Describes one stored object kind: its read and write interfaces, its implementation type and its
/// fields grouped by kind.
/// </summary>
public interface IDataDescriptor
{
    /// <summary>
    /// Идентификатор объекта, который описывается данным дескриптором
    /// </summary>
    DataTypeId DataTypeId { get; }

    /// <summary>
    /// Интерфейс для записи объекта в БД
    /// </summary>       
    Type? WriteIfaceType { get; }

    /// <summary>
    /// Интерфейс для чтения объекта из БД
    /// </summary>       
    Type? ReadIfaceType { get; }

    /// <summary>
    /// Интерфейс для типа записи/чтения
    /// </summary>    
    /// <param name="ifaceType">Тип интерфейса</param>
    /// <returns>Тип интерфейса</returns>
    Type GetInterface(DataIfaceType ifaceType);

    /// <summary>
    /// Тип реализации хранимого объекта
    /// </summary>       
    Type ImplType { get; }

    /// <summary>
    /// Списоки полей значений
    /// </summary>
    IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; }

    /// <summary>
    /// Списки полей владения
    /// </summary>
    IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; }

    /// <summary>
    /// Списки полей ссылки
    /// </summary>
    IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; }

    /// <summary>
    /// Списки полей коллекции ссылок
    /// </summary>
    IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; }

    /// <summary>
    /// Списки полей словарей ссылок
    /// </summary>
    IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; }
}
