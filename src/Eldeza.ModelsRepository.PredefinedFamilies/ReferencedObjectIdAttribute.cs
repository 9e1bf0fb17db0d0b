namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Свойство, помеченное таким атрибутом, содержит ссылку на иной объект, и может быть обработано специальным образом: создавать связку между объектами, блокировать редактирование и т.п.
/// </summary>
/// <param name="referencedObjectType">Тип ссылочного объекта</param>
public sealed class ReferencedObjectIdAttribute(ReferencedObjectType referencedObjectType) : Attribute
{
    /// <summary>
    /// Тип ссылочного объекта.
    /// </summary>
    public ReferencedObjectType ReferencedObjectType { get; } = referencedObjectType;
}
