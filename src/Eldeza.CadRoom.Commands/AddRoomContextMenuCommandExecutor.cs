/*
 * Runs the AddRoom context-menu entry in project-lifetime scope. It passes the "ELDEZA_ADD_ROOM"
 * command name to the base class, which runs that CAD command through the injected
 * project-explorer executor.
 */
using Eldeza.Container;
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using static Guard.ThrowIf;

namespace Eldeza.CadRoom.Commands;

[ContextMenuCommand(
    typeof(AddRoomContextMenuCommandDescriptor),
    typeof(IProjectLifetimeTag))]
internal sealed class AddRoomContextMenuCommandExecutor : SpaceViewCadCommandContextMenuCommandExecutor
{
    public AddRoomContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor) :
        base(commandFromProjectExplorerExecutor)
    {
        // This check runs only after the base constructor has already received the argument.
        Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
    }

    protected override string Command => "ELDEZA_ADD_ROOM";
}
