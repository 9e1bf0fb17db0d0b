/*
 * Runs the create-component context menu entry by queuing the ELDEZA_CREATE_NEW_COMPONENT command
 * string into the CAD document manager through the CAD context executor. It creates nothing
 * itself. The returned Task is already completed and is not tied to the queued command finishing.
 */
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.CadCommands;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>Команда для создания нового компонента.</summary>
[ContextMenuCommand(typeof(CreateNewComponentCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class CreateNewComponentCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;

    /// <inheritdoc />
    public CreateNewComponentCommandExecutor(IConcurrentCadContextExecutor contextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));

        _contextExecutor = contextExecutor;
    }

    /// <inheritdoc />
    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        // The entry is enabled only for tree items whose category equals
        // BuiltInCategories.Components; a null item throws.
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        return item.Category.Equals(BuiltInCategories.Components);
    }

    /// <inheritdoc />
    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // The command name goes through CommandHelper.Format before SendStringToExecute receives
        // it.
        _contextExecutor.Send(env => env.DocManager.SendStringToExecute(
            CommandHelper.Format("ELDEZA_CREATE_NEW_COMPONENT"), true, false, true));

        return Task.CompletedTask;
    }
}
