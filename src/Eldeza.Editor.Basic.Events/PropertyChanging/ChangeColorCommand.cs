/*
 * A positional record carrying the old and new color queries, with a display name from the
 * resources.
 */
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed record ChangeColorCommand(
        ColorQuery OldColor,
        ColorQuery NewColor) :
    IRepositoryCommand<ChangeColorCommandResult>
{
    public string Name => Resources.Strings.ChangeColor;
}
