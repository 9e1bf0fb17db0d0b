/*
 * Runs the stamp template creation entry for hierarchy items in the Template category. It asks the
 * product name dialog for a name under the stamp template caption. If one is given, it sends a
 * CreateStampTemplateCommand built directly from that name, with no command factory involved.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(AddNewStampTemplateCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddNewStampTemplateCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IProductNameInputDialog _productNameInputDialog;

    public AddNewStampTemplateCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient, IProductNameInputDialog productNameInputDialog)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(productNameInputDialog, nameof(productNameInputDialog));

        _commandsClient = commandsClient;
        _productNameInputDialog = productNameInputDialog;
    }

    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The same Template-only rule as the other creation executors, so they are all enabled for
        // the same category.
        return item.Category.Equals(BuiltInCategories.Template);
    }

    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // The caption tells the user which object is being named; a false result leaves
        // commandProductName unused and sends nothing.
        if (_productNameInputDialog.TryGetProductName(Strings.NewStampTemplateCreation, out var commandProductName))
        {
            // Nothing after this call depends on the command's outcome.
            _commandsClient.SendCommand(new CreateStampTemplateCommand(commandProductName));
        }

        return Task.CompletedTask;
    }
}
