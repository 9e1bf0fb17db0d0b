/*
 * Runs the create-from-template context menu entry by queuing the
 * ELDEZA_CREATE_NEW_COMPONENT_FROM_TEMPLATE command string into the CAD document manager through
 * the CAD context executor. The returned Task is already completed when this method returns,
 * regardless of the queued command.
 */
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.CadCommands;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>Команда для создания нового компонента из шаблона.</summary>
[ContextMenuCommand(typeof(CreateNewProductFromTemplateCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class CreateNewProductFromTemplateCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;

    /// <inheritdoc />
    public CreateNewProductFromTemplateCommandExecutor(IConcurrentCadContextExecutor contextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));

        _contextExecutor = contextExecutor;
    }

    /// <inheritdoc />
    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        // The entry is available only for items in BuiltInCategories.Components; a null item
        // throws.
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        return item.Category.Equals(BuiltInCategories.Components);
    }

    /// <inheritdoc />
    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // CommandHelper.Format prepares the command name before it is passed to
        // SendStringToExecute.
        _contextExecutor.Send(env => env.DocManager.SendStringToExecute(
            CommandHelper.Format("ELDEZA_CREATE_NEW_COMPONENT_FROM_TEMPLATE"), true, false, true));

        return Task.CompletedTask;
    }
}
