/*
 * Enables a context menu command on project explorer view items that hold table view data. When
 * run, it publishes an event carrying the view id instead of opening anything itself. CanExecute
 * gates on the data type, and ExecuteAsync finishes at once after publishing.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Specification;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectDemo
{
    /// <summary>
    /// Application lifetime scope; the executor only depends on the event publisher.
    /// </summary>
    [ContextMenuCommand(typeof(OpenTableViewContextMenuCommandDescriptor), lifetimeTag: typeof(IApplicationLifetimeTag))]
    public sealed class OpenTableViewContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentEventPublisher _eventPublisher;

        public OpenTableViewContextMenuCommandExecutor(IConcurrentEventPublisher eventPublisher)
        {
            ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        protected override bool CanExecute(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // Any other view data, null included, gives false, so drawing and specification views
            // never offer this command.
            return item.ViewData is ITableViewData;
        }

        /// <summary>
        /// Publishes a table-opened event with the view id; whoever handles the event opens the
        /// view.
        /// </summary>
        protected override Task ExecuteAsync(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // The view data type is not checked again here, so the event goes out even if the data
            // changed after CanExecute.
            var eventArgs = new TableViewOpenedEventArgs(item.Id);
            _eventPublisher.Publish(typeof(object), eventArgs);
            // Nothing is awaited, so the returned task does not tell whether any handler opened
            // the view.
            return Task.CompletedTask;
        }
    }
}
