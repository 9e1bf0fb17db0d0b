/*
 * Gives a level's instance builder a rectangular boundary in meters from the level facade's
 * extents, only when a level builder exists and has no boundary yet.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

[CommonInstanceFamilyDataBuilder]
internal sealed class LevelGeometryDataBuilder : CommonInstanceFamilyDataBuilderBase<ILevel>
{
    protected override void SetData(InstanceFamilyBuildingContext context, ILevel facade)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(facade);

        var instanceDataTransferObjectBuilder = context.InstanceBuilder.Level;

        if (instanceDataTransferObjectBuilder is not null && instanceDataTransferObjectBuilder.Boundary is null)
        {
            // The back extents are negated: BackX 2 m, BackY 3 m, AheadX 4 m, AheadY 5 m give
            // Boundary(-2, -3, 4, 5).
            var levelBoundary = new Boundary(-facade.BackX.Meter, -facade.BackY.Meter, facade.AheadX.Meter, facade.AheadY.Meter);
            instanceDataTransferObjectBuilder.Boundary = levelBoundary;
        }
    }
}
