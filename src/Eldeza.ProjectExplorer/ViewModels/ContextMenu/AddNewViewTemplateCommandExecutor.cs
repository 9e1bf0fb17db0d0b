/*
 * Runs the view template creation entry for Template category hierarchy items. It prompts for a
 * name with the view template caption and, if the prompt yields one, sends a
 * CreateViewTemplateCommand to the repository commands client. The returned task is always already
 * completed.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(AddNewViewTemplateCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddNewViewTemplateCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IProductNameInputDialog _productNameInputDialog;

    public AddNewViewTemplateCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient, IProductNameInputDialog productNameInputDialog)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(productNameInputDialog, nameof(productNameInputDialog));

        _commandsClient = commandsClient;
        _productNameInputDialog = productNameInputDialog;
    }

    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Any category other than Template returns false.
        return item.Category.Equals(BuiltInCategories.Template);
    }

    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // The dialog's name goes unchanged into CreateViewTemplateCommand; this method does no
        // checking of it.
        if (_productNameInputDialog.TryGetProductName(Strings.NewViewTemplateCreation, out var name))
            _commandsClient.SendCommand(new CreateViewTemplateCommand(name));

        return Task.CompletedTask;
    }
}
