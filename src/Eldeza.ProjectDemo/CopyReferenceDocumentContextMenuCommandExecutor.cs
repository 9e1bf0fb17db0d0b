/*
 * Offers a context-menu command that copies a reference document view. CanExecute accepts only
 * view items whose ViewData implements IReferenceDocumentViewData, and ExecuteAsync sends a
 * CopyReferenceDocumentCommand with the item's id, with no dialog.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System.Threading.Tasks;

[ContextMenuCommand(typeof(CopyReferenceDocumentContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class CopyReferenceDocumentContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public CopyReferenceDocumentContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Null view data fails the type test, so such items are rejected.
        return item.ViewData is IReferenceDocumentViewData;
    }

    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Nothing is awaited: the send happens before the already-completed task is returned.
        _commandsClient.SendCommand(new CopyReferenceDocumentCommand(item.Id));

        return Task.CompletedTask;
    }
}
