/*
 * A parameterless repository command that yields no output and carries only its localized display
 * name.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class ConvertGraphicsCommand : IRepositoryCommand<EmptyOutput>
{
    public string Name
    {
        get
        {
            return Strings.ConvertGraphicsCommand;
        }
    }
}
