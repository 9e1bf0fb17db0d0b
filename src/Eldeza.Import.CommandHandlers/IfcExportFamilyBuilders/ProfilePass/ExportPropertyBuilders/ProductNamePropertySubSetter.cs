/*
 * Writes the IFC Name value to a product. On instance builders it becomes InstanceName, and on
 * type builders it becomes TypeName. Unlike the level, room and system sub-setters, it applies no
 * IFC class filter.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for the product name.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class ProductNamePropertySubSetter : ISpecificIfcPropertySubSetter
{
    /// <inheritdoc />
    public IfcPropertyName PropertyName => IfcStandardNames.Name;

    /// <inheritdoc />
    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);
        // The direct cast throws InvalidCastException for a non-string value rather than skipping
        // it.
        builder.InstanceName = (string)value;
    }

    /// <inheritdoc />
    public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);
        // The type builder receives the same value, cast the same way, as TypeName.
        builder.TypeName = (string)value;
    }
}
