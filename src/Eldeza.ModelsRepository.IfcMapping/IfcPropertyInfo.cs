namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Нетипизированное IFC-свойство: имя набора свойств (категории) и имя свойства. Сравнивается по
/// обоим именам, с учётом регистра.
/// </summary>
public sealed record IfcPropertyInfo(string PropertySet, string Property);
