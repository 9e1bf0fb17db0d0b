using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Зависимость маски импорта IFC: свойство объекта IFC (набор свойств, имя и тип данных), значение
/// которого подставляется в маску.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class IfcMappingImportMaskDependency : IEquatable<IfcMappingImportMaskDependency>
{
    /// <summary>
    /// Создаёт зависимость маски импорта.
    /// </summary>
    /// <param name="ifcPropertySetName">Имя набора свойств; пустая строка — набор не задан.</param>
    /// <param name="ifcPropertyName">Имя свойства объекта IFC.</param>
    /// <param name="ifcPropertyTypeId">Тип данных свойства в схеме приложения.</param>
    public IfcMappingImportMaskDependency(string ifcPropertySetName, string ifcPropertyName, TypeDefinitionId ifcPropertyTypeId)
    {
        ThrowIf.Argument.IsNull(ifcPropertySetName);
        ThrowIf.Argument.IsNull(ifcPropertyName);
        ThrowIf.Argument.IsNull(ifcPropertyTypeId);

        IfcPropertySetName = ifcPropertySetName;
        IfcPropertyName = ifcPropertyName;
        IfcPropertyTypeId = ifcPropertyTypeId;
    }

    /// <summary>
    /// Имя набора свойств объекта IFC.
    /// </summary>
    public string IfcPropertySetName { get; }

    /// <summary>
    /// Имя свойства объекта IFC.
    /// </summary>
    public string IfcPropertyName { get; }

    /// <summary>
    /// Тип данных свойства в схеме приложения.
    /// </summary>
    public TypeDefinitionId IfcPropertyTypeId { get; }

    public bool Equals(IfcMappingImportMaskDependency? other) =>
        other is not null
        && string.Equals(IfcPropertySetName, other.IfcPropertySetName, StringComparison.Ordinal)
        && string.Equals(IfcPropertyName, other.IfcPropertyName, StringComparison.Ordinal)
        && IfcPropertyTypeId.Equals(other.IfcPropertyTypeId);

    public override bool Equals(object? obj) => obj is IfcMappingImportMaskDependency other && Equals(other);

    public override int GetHashCode() =>
        HashCode.Combine(StringComparer.Ordinal.GetHashCode(IfcPropertySetName), StringComparer.Ordinal.GetHashCode(IfcPropertyName), IfcPropertyTypeId);
}
