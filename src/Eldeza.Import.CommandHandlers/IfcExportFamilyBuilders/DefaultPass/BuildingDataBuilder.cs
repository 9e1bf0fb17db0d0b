/*
 * In the default-attributes pass, copies the building facade's BuildingName onto the instance's
 * building builder, but only when that builder exists and its Name is still null, so a name set
 * earlier is kept. The object-type overload does nothing.
 */
using Eldeza.ModelsRepository.BasicData.Building;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

[DefaultAttributesFamilyDataBuilder]
internal sealed class BuildingDataBuilder : DefaultAttributesFamilyDataBuilderBase<IBuilding>
{
    protected override void SetData(InstanceFamilyBuildingContext context, IBuilding facade)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(facade);

        var instanceDataTransferObjectBuilder = context.InstanceBuilder;

        if (instanceDataTransferObjectBuilder.Building is null)
        {
            return;
        }

        var buildingBuilder = instanceDataTransferObjectBuilder.Building;
        if (buildingBuilder.Name is null)
        {
            buildingBuilder.Name = facade.BuildingName;
        }
    }
    protected override void SetData(IBuilding facade, ObjectTypeDataTransferObjectBuilder builder) { }
}
