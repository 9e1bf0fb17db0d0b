using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Levels;

/// <summary>
/// Asks for the current level of the given product view.
/// </summary>
public sealed class GetCurrentLevelCommand : IRepositoryCommand<FamilyId>
{
    public GetCurrentLevelCommand(ViewId productViewId)
    {
        ProductViewId = productViewId;
    }

    public ViewId ProductViewId { get; }

    public string Name => Resources.Strings.GetCurrentLevelCommand;
}
