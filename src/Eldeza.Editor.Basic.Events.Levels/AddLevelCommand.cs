using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Levels;

/// <summary>
/// Inserts an instance of a level product into a product at the given placement, with the level's
/// number and name, and returns the new instance id.
/// </summary>
public sealed class AddLevelCommand : InsertionToProductCommand, IPlaceInView, IFallibleRepositoryCommand<ProductInstanceId>
{
    public AddLevelCommand(
        ModelId productId,
        ModelId levelProductId,
        ViewId viewId,
        TransformationMatrix transformation,
        string levelNumber,
        string levelName) : base(productId, transformation)
    {
        Guard.ThrowIf.Argument.IsNull(levelNumber);
        Guard.ThrowIf.Argument.IsNull(levelName);

        LevelProductId = levelProductId;
        ViewId = viewId;
        LevelNumber = levelNumber;
        LevelName = levelName;
    }

    public ModelId LevelProductId { get; }

    public ViewId ViewId { get; }

    public string LevelNumber { get; }

    public string LevelName { get; }

    public string Name => Resources.Strings.AddLevelCommand;
}
