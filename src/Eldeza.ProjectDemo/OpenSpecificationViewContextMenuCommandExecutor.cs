/*
 * Opens a specification view from the project explorer. It publishes a
 * SpecificationOpenedEventArgs carrying the item's id. The command is enabled only for
 * ISpecificationViewData items and is registered with the application lifetime tag.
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
    [ContextMenuCommand(typeof(OpenSpecificationViewContextMenuCommandDescriptor), lifetimeTag: typeof(IApplicationLifetimeTag))]
    public sealed class OpenSpecificationViewContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentEventPublisher _eventPublisher;

        public OpenSpecificationViewContextMenuCommandExecutor(IConcurrentEventPublisher eventPublisher)
        {
            ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        protected override bool CanExecute(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            return item.ViewData is ISpecificationViewData;
        }

        protected override Task ExecuteAsync(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // Unlike CanExecute, this method does not test the view data type; it publishes for
            // whatever item it receives.
            var eventArgs = new SpecificationOpenedEventArgs(item.Id);
            _eventPublisher.Publish(typeof(object), eventArgs);
            return Task.CompletedTask;
        }
    }
}
