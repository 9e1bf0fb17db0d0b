using JetBrains.Annotations;

using Prisarix.Common.Guard;

using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents a single property of the IFC object.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class PropertyDataTransferObject
{
    public PropertyDataTransferObject(string name, object dtoValue, DtoTypeDefinitionId dtoTypeDefinitionId)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(dtoValue);
        ThrowIf.Argument.IsNull(dtoTypeDefinitionId);

        Name = name;
        DtoValue = dtoValue;
        DtoTypeDefinitionId = dtoTypeDefinitionId;
    }

    /// <summary>
    /// A property read from an IFC file, with the IFC type name of its value and whether the
    /// value could not be recognized (and was replaced by the converter's default).
    /// </summary>
    public PropertyDataTransferObject(string name, object dtoValue, DtoTypeDefinitionId dtoTypeDefinitionId,
        string? ifcDataTypeName, bool isValueUnrecognized)
        : this(name, dtoValue, dtoTypeDefinitionId)
    {
        IfcDataTypeName = ifcDataTypeName;
        IsValueUnrecognized = isValueUnrecognized;
    }

    /// <summary>
    /// Gets the name of the property.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the OEM supported value.
    /// </summary>
    public object DtoValue { get; }

    /// <summary>
    /// Gets the OEM supported type definition.
    /// </summary>
    public DtoTypeDefinitionId DtoTypeDefinitionId { get; }

    /// <summary>
    /// Gets the IFC type name of the value (for example IfcLabel); null when unknown.
    /// </summary>
    public string? IfcDataTypeName { get; }

    /// <summary>
    /// Gets whether the IFC value could not be recognized.
    /// </summary>
    public bool IsValueUnrecognized { get; }
}
