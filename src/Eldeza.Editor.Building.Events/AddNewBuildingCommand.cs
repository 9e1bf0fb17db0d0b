using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Building.Events;

/// <summary>
/// Inserts an instance of a building product into a product at the given position, under the given
/// name, and returns the new instance id.
/// </summary>
public sealed class AddNewBuildingCommand : ProductCommand, IPlaceInView, IFallibleRepositoryCommand<ProductInstanceId>
{
    public AddNewBuildingCommand(
        ModelId productId,
        ModelId buildingProductId,
        ViewId viewId,
        string buildingName,
        Position3D insertPosition) : base(productId)
    {
        Guard.ThrowIf.Argument.IsNull(buildingName);

        BuildingProductId = buildingProductId;
        ViewId = viewId;
        BuildingName = buildingName;
        InsertPosition = insertPosition;
    }

    public ModelId BuildingProductId { get; }

    public ViewId ViewId { get; }

    public string BuildingName { get; }

    public Position3D InsertPosition { get; }

    public string Name => Resources.Strings.AddNewBuildingCommand;
}
