namespace Eldeza.ModelsRepository.DataProvider;
/// <summary>
/// The same five field groupings as a data descriptor, without the type information.
/// </summary>
public interface IDataFields
{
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
