/*
 * Parameterless request to convert leader templates; it carries only its display name.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Leaders;

public sealed class ConvertLeaderTemplatesCommand : IRepositoryCommand<EmptyOutput>
{
    public string Name => Strings.ConvertLeaderTemplatesCommand;
}
