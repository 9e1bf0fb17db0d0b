using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Registered with application lifetime, so one executor serves every open project.
/// </summary>
[ContextMenuCommand(typeof(ImportComponentsToProjectContextMenuCommandDescriptor), typeof(IApplicationLifetimeTag))]
public sealed class ImportComponentsToProjectContextMenuCommandExecutor : ImportToProjectContextMenuCommandExecutorBase
{
    /// <summary>
    /// Forwards the context menu click as the "ELDEZA_IMPORTTOREPO" command, which must stay equal
    /// to the name on ImportComponentsCommand.
    /// </summary>
    public ImportComponentsToProjectContextMenuCommandExecutor(IConcurrentCadCommandLineManager commandLineManager) :
        base(commandLineManager, "ELDEZA_IMPORTTOREPO")
    {
        Guard.ThrowIf.Argument.IsNull(commandLineManager);
    }
}
