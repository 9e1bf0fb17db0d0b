/*
 * Binds the CreateLinearVolume context menu descriptor, in project lifetime scope, to an executor
 * from the 3D space view. Its Command name is the same one registered by
 * CreateLinearVolumeCadCommand's attribute, which ties this menu entry to that CAD command.
 */
using Eldeza.ContextMenu;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadVentilation.Commands;

[ContextMenuCommand(typeof(CreateLinearVolumeContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class CreateLinearVolumeContextMenuCommandExecutor : Space3DViewCadCommandContextMenuCommandExecutor
{
    public CreateLinearVolumeContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor
        commandFromProjectExplorerExecutor) : base(commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
    }

    protected override string Command => "ELDEZA_CREATE_LINEAR_VOLUME";
}
