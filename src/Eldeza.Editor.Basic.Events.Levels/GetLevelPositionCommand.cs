using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Levels;

/// <summary>
/// Asks for the position of the given level in the model.
/// </summary>
public sealed class GetLevelPositionCommand : IRepositoryCommand<Position3D>
{
    public GetLevelPositionCommand(InstanceId levelId)
    {
        LevelId = levelId;
    }

    public InstanceId LevelId { get; }

    public string Name => Resources.Strings.GetLevelPositionCommand;
}
