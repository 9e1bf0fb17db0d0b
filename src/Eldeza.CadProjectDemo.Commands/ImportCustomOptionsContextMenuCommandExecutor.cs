/*
 * Runs the custom-options import from the context menu by passing the registered command name to
 * the CAD command line through the base class, in the application lifetime scope.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand(typeof(ImportCustomOptionsContextMenuCommandDescriptor), typeof(IApplicationLifetimeTag))]
public sealed class ImportCustomOptionsContextMenuCommandExecutor : ImportToProjectContextMenuCommandExecutorBase
{
    /// <summary>
    /// The name passed to the base must match the ProjectCadCommand registration of
    /// ImportCustomOptionsCommand.
    /// </summary>
    public ImportCustomOptionsContextMenuCommandExecutor(IConcurrentCadCommandLineManager commandLineManager)
    : base(commandLineManager, "ELDEZA_IMPORT_CUSTOM_OPTIONS")
    {
        Guard.ThrowIf.Argument.IsNull(commandLineManager);
    }
}
