/*
 * In the default-attributes pass, fills a level builder's Label from the facade's Label and its
 * Name from LevelName, each only while it is still null, so values set earlier are kept. With no
 * level builder nothing is written, and the object-type overload is empty.
 */
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

[DefaultAttributesFamilyDataBuilder]
internal sealed class LevelDataBuilder : DefaultAttributesFamilyDataBuilderBase<ILevel>
{
    protected override void SetData(InstanceFamilyBuildingContext context, ILevel facade)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(facade);

        var instanceDataTransferObjectBuilder = context.InstanceBuilder;

        if (instanceDataTransferObjectBuilder.Level is null)
        {
            return;
        }

        var levelBuilder = instanceDataTransferObjectBuilder.Level;
        if (levelBuilder.Label is null)
        {
            levelBuilder.Label = facade.Label;
        }

        levelBuilder = instanceDataTransferObjectBuilder.Level;
        if (levelBuilder.Name is null)
        {
            levelBuilder.Name = facade.LevelName;
        }
    }
    protected override void SetData(ILevel facade, ObjectTypeDataTransferObjectBuilder builder) { }
}
