/*
 * Opens a space Dwg view from the project explorer by publishing an event. The event carries a
 * document descriptor built from the item's id, Dwg file name and projection flag. The executor is
 * registered with the application lifetime tag and is enabled only for items whose view data is
 * ISpaceDwgViewData.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectDemo
{
    [ContextMenuCommand(typeof(OpenDwgViewContextMenuCommandDescriptor), lifetimeTag: typeof(IApplicationLifetimeTag))]
    public sealed class OpenDwgViewContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentEventPublisher _eventPublisher;

        public OpenDwgViewContextMenuCommandExecutor(IConcurrentEventPublisher eventPublisher)
        {
            ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        protected override bool CanExecute(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            return item.ViewData is ISpaceDwgViewData;
        }

        protected override Task ExecuteAsync(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // The type is tested again here, so a call for other view data does nothing instead of
            // failing, whether or not CanExecute was consulted.
            if (!(item.ViewData is ISpaceDwgViewData spaceDwgViewData))
            {
                return Task.CompletedTask;
            }
            var template = new ViewDwgDocumentDescriptor(item.Id, spaceDwgViewData.DwgFileName, spaceDwgViewData.ShowProjection);
            // Publishing is not awaited, so the method returns an already completed task.
            _eventPublisher.Publish(typeof(object), new OpenDwgViewEventArgs(template));
            return Task.CompletedTask;
        }
    }
}
