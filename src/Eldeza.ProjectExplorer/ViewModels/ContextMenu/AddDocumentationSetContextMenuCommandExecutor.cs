/*
 * Runs the add-documentation-set menu entry for documentation project tree items. On each run it
 * reads the project's existing documentation set marks from the client repository. It asks the
 * user for a new mark through the value input dialog and passes those marks as forbidden values.
 * Only when the dialog returns true does it send a command that creates the set under the item's
 * Id. Nothing is awaited, and the method returns an already completed task.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// The attribute pairs this executor with its descriptor type and with the project lifetime tag
/// type.
/// </summary>
[Eldeza.ContextMenu.ContextMenuCommandAttribute(typeof(global::Eldeza.ProjectExplorer.ViewModels.ContextMenu.AddDocumentationSetContextMenuCommandDescriptor), typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class AddDocumentationSetContextMenuCommandExecutor: ProjectExplorerTreeItemContextMenuCommandExecutor<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.DocumentationProjectItem>
{
    private readonly global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog _valueInputDialog;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentClientRepository _clientRepository;

    /// <summary>
    /// Each null dependency throws ArgumentNullException before any field is assigned.
    /// </summary>
    public AddDocumentationSetContextMenuCommandExecutor(global::Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient, global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog valueInputDialog, global::Eldeza.ModelsRepository.DataCache.IConcurrentClientRepository clientRepository)
    {
        if (commandsClient is null)
        {
            throw new global::System.ArgumentNullException(nameof(commandsClient));
        }
        
        if (valueInputDialog is null)
        {
            throw new global::System.ArgumentNullException(nameof(valueInputDialog));
        }
        
        if (clientRepository is null)
        {
            throw new global::System.ArgumentNullException(nameof(clientRepository));
        }
        
        _commandsClient = commandsClient;
        _valueInputDialog = valueInputDialog;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Offers the entry for every documentation project item without looking at it, so a null item
    /// is not rejected here.
    /// </summary>
    protected override bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.DocumentationProjectItem item)
    {
        return true;
    }
    protected override global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.DocumentationProjectItem item)
    {
        if (item is null)
        {
            throw new global::System.ArgumentNullException(nameof(item));
        }

        // The marks are read fresh from the repository on every execution, not cached in this
        // executor.
        var marks = _clientRepository.GetProjectDocumentationSetMarksData();
        var forbiddenMarks = marks.Marks;
        if (_valueInputDialog.TryGetValue(Eldeza.ProjectExplorer.Resources.Strings.MainDocumentationSetAddition, Eldeza.ProjectExplorer.Resources.Strings.Mark_, Eldeza.ProjectExplorer.Resources.Strings.EnterMark, forbiddenMarks, out string markValue) == true)
        {
            // When TryGetValue returns anything but true, nothing is sent. The result of
            // SendCommand is neither awaited nor checked.
            _commandsClient.SendCommand<Eldeza.RepositoryCommands.Base.EmptyOutput>(new global::Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand(item.Id, markValue));
        }

        return System.Threading.Tasks.Task.CompletedTask;
    }
}
