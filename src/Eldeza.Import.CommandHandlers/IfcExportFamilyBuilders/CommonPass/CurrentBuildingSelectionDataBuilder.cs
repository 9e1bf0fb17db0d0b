using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// Relates the exported object to the building it selects: a storey decomposes it, any other object is contained in it.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class CurrentBuildingSelectionDataBuilder : CommonInstanceFamilyDataBuilderBase<ICurrentBuildingSelection>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, ICurrentBuildingSelection facade)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(facade);

        // An empty building id means there is no building selection, so no relation is added.
        if (facade.BuildingId.Equals(InstanceId.Empty))
        {
            return;
        }

        var building = facade.BuildingId.GetBottomInstanceId();
        if (!context.ProjectBuilder.TryAddStoreyToBuilding(context.Composition.Id, building))
        {
            context.ProjectBuilder.TryAddContainedInRelation(context.Composition.Id, building);
        }
    }
}
