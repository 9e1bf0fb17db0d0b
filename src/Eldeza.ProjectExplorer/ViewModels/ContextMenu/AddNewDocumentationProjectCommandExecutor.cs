/*
 * Runs the create-documentation-project menu entry on hierarchy tree items. The entry is enabled
 * only for items whose category equals the built-in DocumentationSets category. When run, it asks
 * for a code through the value input dialog. Only if the dialog returns true does it send a create
 * command carrying that code, and it then returns a completed task.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Links this executor to its descriptor type and to the project lifetime tag type.
/// </summary>
[Eldeza.ContextMenu.ContextMenuCommandAttribute(typeof(global::Eldeza.ProjectExplorer.ViewModels.ContextMenu.AddNewDocumentationProjectCommandDescriptor), typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class AddNewDocumentationProjectCommandExecutor: ProjectExplorerTreeItemContextMenuCommandExecutor<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem>
{
    private readonly global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog _valueInputDialog;

    public AddNewDocumentationProjectCommandExecutor(global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient, global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog valueInputDialog)
    {
        if (commandsClient is null)
        {
            throw new global::System.ArgumentNullException(nameof(commandsClient));
        }
        
        if (valueInputDialog is null)
        {
            throw new global::System.ArgumentNullException(nameof(valueInputDialog));
        }
        
        _commandsClient = commandsClient;
        _valueInputDialog = valueInputDialog;
    }

    /// <summary>
    /// A null item throws. Otherwise the entry is offered only when the item's category Equals
    /// BuiltInCategories.DocumentationSets.
    /// </summary>
    protected override bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem item)
    {
        if (item is null)
        {
            throw new global::System.ArgumentNullException(nameof(item));
        }
        
        return item.Category.Equals(BuiltInCategories.DocumentationSets);
    }
    protected override global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProjectExplorerHierarchyTreeItem item)
    {
        // Unlike the documentation set executor, this TryGetValue overload receives no list of
        // forbidden values, so existing codes are not screened here. productCode is nullable and
        // is sent exactly as the dialog returned it.
        if (_valueInputDialog.TryGetValue(Eldeza.ProjectExplorer.Resources.Strings.NewDocumentationProjectCreation, Eldeza.ProjectExplorer.Resources.Strings.Code_, Eldeza.ProjectExplorer.Resources.Strings.EnterCode, out string? productCode) == true)
        {
            _commandsClient.SendCommand(new Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationProjectCommand(productCode));
        }

        return System.Threading.Tasks.Task.CompletedTask;
    }
}
