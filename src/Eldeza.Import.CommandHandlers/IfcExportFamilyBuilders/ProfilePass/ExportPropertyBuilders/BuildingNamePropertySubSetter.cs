/*
 * Sets the building name on an instance builder when the IFC property Name arrives; the
 * type-builder overload leaves builders unchanged.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

[SpecificIfcPropertySubSetter]
internal sealed class BuildingNamePropertySubSetter : ISpecificIfcPropertySubSetter
{
    public IfcPropertyName PropertyName => IfcStandardNames.Name;

    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);


        // Acts only when the class is a building and the builder already has a building, which is
        // then replaced by one built from the value. A non-string value throws
        // InvalidCastException at the cast.
        if (!ifcClassName.IsBuilding() || builder.Building is null)
        {
            return;
        }

        builder.Building = new BuildingDto((string) value);
    }

    public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
    }
}
