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
}
