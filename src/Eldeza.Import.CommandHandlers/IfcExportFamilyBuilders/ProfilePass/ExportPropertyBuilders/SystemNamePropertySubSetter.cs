/*
 * Replaces an instance builder's SystemDto with one built from the IFC Name value, but only for
 * IFC system classes whose builder already holds a System. Type builders are left unchanged.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for system name.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class SystemNamePropertySubSetter : ISpecificIfcPropertySubSetter
{
    /// <inheritdoc />
    public IfcPropertyName PropertyName => IfcStandardNames.Name;

    /// <inheritdoc />
    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        // No SystemDto is created where none existed. Both the system class and an existing System
        // are required.
        if (!ifcClassName.IsSystem() || builder.System is null)
        {
            return;
        }

        // The new SystemDto is built from the name alone and replaces the old one outright. A
        // non-string value makes the cast throw InvalidCastException.
        builder.System = new SystemDto((string)value);
    }

    /// <inheritdoc />
    public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
    }
}
