/*
 * Project Explorer executor that starts the ELDEZA_IMPORT_GRAPHIC CAD command through the
 * project-explorer command executor. It is registered for the graphic-from-file descriptor in the
 * project lifetime scope.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadCommands;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand(typeof(ImportGraphicMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class ImportGraphicMenuCommandExecutor : Space3DViewCadCommandContextMenuCommandExecutor
{
    public ImportGraphicMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
    : base(commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
    }

    /// <summary>
    /// The base class reads this command string when it runs the command.
    /// </summary>
    protected override String Command => "ELDEZA_IMPORT_GRAPHIC";
}
