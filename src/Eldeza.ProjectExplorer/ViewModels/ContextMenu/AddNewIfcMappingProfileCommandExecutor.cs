/*
 * Runs the create-Ifc-mapping-profile menu entry on hierarchy tree items of the built-in Template
 * category. Execution asks for a product name through the product name input dialog. When that
 * dialog returns true, it sends a command from the Product events namespace that creates the
 * profile under that name. The returned task is already completed.
 */
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Links this executor to its descriptor type and to the project lifetime tag type.
/// </summary>
[Eldeza.ContextMenu.ContextMenuCommandAttribute(typeof(global::Eldeza.ProjectExplorer.ViewModels.ContextMenu.AddNewIfcMappingProfileCommandDescriptor), typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class AddNewIfcMappingProfileCommandExecutor: ProjectExplorerTreeItemContextMenuCommandExecutor<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem>
{
    private readonly global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog _productNameInputDialog;

    public AddNewIfcMappingProfileCommandExecutor(global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient, global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog productNameInputDialog)
    {
        if (commandsClient is null)
        {
            throw new global::System.ArgumentNullException(nameof(commandsClient));
        }
        
        if (productNameInputDialog is null)
        {
            throw new global::System.ArgumentNullException(nameof(productNameInputDialog));
        }
        
        _commandsClient = commandsClient;
        _productNameInputDialog = productNameInputDialog;
    }

    /// <summary>
    /// Null items throw. Otherwise the entry is enabled only when the item's category Equals
    /// BuiltInCategories.Template.
    /// </summary>
    protected override bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem item)
    {
        if (item is null)
        {
            throw new global::System.ArgumentNullException(nameof(item));
        }
        
        return item.Category.Equals(Eldeza.ModelsRepository.BasicData.BuiltInCategories.Template);
    }
    protected override global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem item)
    {
        // Any result other than true skips the send, and the outcome of the sent command is
        // neither awaited nor checked.
        if (_productNameInputDialog.TryGetProductName(Eldeza.ProjectExplorer.Resources.Strings.NewIfcMappingProfileCreation, out string? productName) == true)
        {
            _commandsClient.SendCommand(new Eldeza.Editor.Basic.Events.Product.CreateIfcMappingProfileCommand(productName));
        }

        return System.Threading.Tasks.Task.CompletedTask;
    }
}
