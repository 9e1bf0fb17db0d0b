/*
 * Holds the copy action shared by both copy executors: sending a CopyProductCommand for the item's
 * ModelId to the repository commands client. Subclasses decide availability through CanExecuteImpl
 * only.
 */
using Eldeza.ContextMenu;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public abstract class CopyProductCommandExecutorBase : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    protected CopyProductCommandExecutorBase(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
    }

    /// <summary>
    /// Sealed so both copy entries send the same command; the item's ModelId, not its Id,
    /// identifies what is copied.
    /// </summary>
    protected sealed override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        _commandsClient.SendCommand(new CopyProductCommand(item.ModelId));
        return Task.CompletedTask;
    }
}
