/*
 * Repository command that sets the system given by SystemToInsertId in the view ViewId. It is
 * declared as a plain IRepositoryCommand with EmptyOutput and does no argument checks.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class SetSystemCommand : IRepositoryCommand<EmptyOutput>
{
    public SetSystemCommand(RepositoryObjectId systemToInsertId, ViewId viewId)
    {
        SystemToInsertId = systemToInsertId;
        ViewId = viewId;
    }

    public string Name => Resources.Strings.SetSystemCommand;

    public RepositoryObjectId SystemToInsertId { get; }

    public ViewId ViewId { get; }
}
