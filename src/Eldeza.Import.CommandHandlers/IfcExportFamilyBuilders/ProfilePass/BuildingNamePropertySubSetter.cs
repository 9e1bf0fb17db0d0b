/*
 * Maps the IFC Name property onto a building builder's Name. The lazy value is read and cast to
 * string only when a building builder exists and its Name is still null, and object-type builders
 * are ignored.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

[BuiltInIfcPropertySubSetter]
internal sealed class BuildingNamePropertySubSetter : IBuiltInIfcPropertySubSetter
{
    public IfcPropertyName PropertyName => IfcStandardNames.Name;

    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        var buildingBuilder = builder.Building;
        if (buildingBuilder is null)
        {
            return;
        }

        if (buildingBuilder.Name is null)
        {
            buildingBuilder.Name = (string)value.Value;
        }
    }

    public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value)
    {
    }
}
