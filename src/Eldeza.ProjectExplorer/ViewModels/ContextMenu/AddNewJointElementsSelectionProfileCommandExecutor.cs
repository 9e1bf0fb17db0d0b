/*
 * Runs the joint elements selection profile creation entry for hierarchy items in the Template
 * category. It asks the product name dialog for a name. When a name comes back, it has the
 * injected factory build a creation command from that name and sends the command to the repository
 * commands client. No work here is awaited, so an already completed task is returned.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ClientLogic;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// The attribute binds this executor to the descriptor type above and to IProjectLifetimeTag.
/// </summary>
[ContextMenuCommand(typeof(AddNewJointElementsSelectionProfileCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddNewJointElementsSelectionProfileCommandExecutor :
    ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IProductNameInputDialog _productNameInputDialog;
    private readonly IJointElementsSelectionProfileCreationCommandFactory _commandFactory;

    public AddNewJointElementsSelectionProfileCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient,
        IProductNameInputDialog productNameInputDialog, IJointElementsSelectionProfileCreationCommandFactory commandFactory)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(productNameInputDialog, nameof(productNameInputDialog));
        Guard.ThrowIf.Argument.IsNull(commandFactory, nameof(commandFactory));

        _commandsClient = commandsClient;
        _productNameInputDialog = productNameInputDialog;
        _commandFactory = commandFactory;
    }

    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Only the Template category enables the entry; every other category returns false.
        return item.Category.Equals(BuiltInCategories.Template);
    }

    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // When TryGetProductName returns false, the factory is never called and nothing is sent.
        if (_productNameInputDialog.TryGetProductName(Strings.NewJointElementsSelectionProfileCreation, out var name))
        {
            // The factory runs only once a name exists, because the command it builds carries that
            // name.
            _commandsClient.SendCommand(_commandFactory.Create(name));
        }

        return Task.CompletedTask;
    }
}
