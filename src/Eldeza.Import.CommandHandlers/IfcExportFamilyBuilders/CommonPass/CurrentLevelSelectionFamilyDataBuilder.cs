using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// Contains the exported object in the storey its current level names.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class CurrentLevelSelectionFamilyDataBuilder : CommonInstanceFamilyDataBuilderBase<IProductCurrentLevel>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, IProductCurrentLevel facade)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(facade);

        // An empty level id means no storey, so there is no containment relation.
        if (!facade.LevelId.Equals(InstanceId.Empty))
        {
            context.ProjectBuilder.TryAddContainedInRelation(context.Composition.Id, facade.LevelId.GetBottomInstanceId());
        }
    }
}
