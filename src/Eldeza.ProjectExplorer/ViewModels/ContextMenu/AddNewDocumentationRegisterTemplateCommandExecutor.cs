/*
 * Runs the create-documentation-register-template menu entry for hierarchy tree items in the
 * built-in Template category. When run, it asks for a product name through the product name input
 * dialog. Only if that dialog returns true does it send a command creating the register template
 * under that name. It then returns a completed task without awaiting anything.
 */
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Pairs this executor with its descriptor type and with the project lifetime tag type.
/// </summary>
[Eldeza.ContextMenu.ContextMenuCommandAttribute(typeof(global::Eldeza.ProjectExplorer.ViewModels.ContextMenu.AddNewDocumentationRegisterTemplateCommandDescriptor), typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class AddNewDocumentationRegisterTemplateCommandExecutor: ProjectExplorerTreeItemContextMenuCommandExecutor<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem>
{
    private readonly global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog _productNameInputDialog;

    public AddNewDocumentationRegisterTemplateCommandExecutor(global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient, global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog productNameInputDialog)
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
    /// A null item throws ArgumentNullException. The Ifc mapping profile executor tests the same
    /// Template category, so both entries are enabled on the same items.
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
        // The dialog title comes from a resource string. The nullable productName is passed to the
        // command unchanged when the dialog returns true.
        if (_productNameInputDialog.TryGetProductName(Eldeza.ProjectExplorer.Resources.Strings.NewDocumentationRegisterTemplateCreation, out string? productName) == true)
        {
            _commandsClient.SendCommand(new Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationRegisterTemplateCommand(productName));
        }

        return System.Threading.Tasks.Task.CompletedTask;
    }
}
