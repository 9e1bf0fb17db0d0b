/*
 * Shared logic for context menu commands that move a documentation set view up or down within its
 * product. CanExecute rebuilds the order of the product's documentation set views from cached
 * data, grouped by subtype and position. It disables the command when the view is already at the
 * edge of its subtype in the move direction. ExecuteAsync sends a move command carrying the
 * Direction that each subclass supplies. Both paths read Direction, so it must be Up or Down.
 */
using Eldeza.ContextMenu;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectDemo
{
    internal abstract class MoveDocumentationSetViewContextMenuCommandExecutorBase :
        ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentDataCacheWithCreation<IProductData> _productDataCache;

        protected MoveDocumentationSetViewContextMenuCommandExecutorBase(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentDataCacheWithCreation<IProductData> productDataCache)
        {
            ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));

            _commandsClient = commandsClient;
            _productDataCache = productDataCache;
        }

        protected override bool CanExecute(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // Views that are not documentation set views never offer this command.
            if (!(item.ViewData is IDocumentationSetViewData viewData))
            {
                return false;
            }

            // The entry is created if absent, so the lookup itself never fails; only its data may
            // be missing.
            var documentationSetCacheEntry = _productDataCache.GetOrAddDataCacheEntry(viewData.ProductId.AsUntyped());
            if (!documentationSetCacheEntry.TryGetData(out var documentationSet))
            {
                // While the product data is not yet available, the command stays enabled without
                // the ordering check.
                return true;
            }
            var documentationSetOrder = ReadSetOrder(documentationSet);
            var isLastInSubtype = IsOutermostInSubtype(documentationSetOrder, item.Id);
            return !isLastInSubtype;
        }

        protected override Task ExecuteAsync(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // The command is sent without waiting for a result, so the returned task is already
            // complete.
            _commandsClient.SendCommand(new MoveDocumentationSetViewCommand(item.Id, Direction));
            return Task.CompletedTask;
        }

        protected abstract DocumentationSetViewMoveDirection Direction { get; }

        /// <summary>
        /// Views whose data is not documentation set view data are skipped. Each remaining view is
        /// added with its subtype and position, so the built order covers only documentation set
        /// views.
        /// </summary>
        private static DocumentationSetOrder ReadSetOrder(IProductData documentationSet)
        {
            var setOrderBuilder = new DocumentationSetOrderBuilder();
            foreach (var viewCacheEntry in documentationSet.Views)
            {
                if (!(viewCacheEntry.GetData() is IDocumentationSetViewData documentationSetViewData))
                {
                    continue;
                }
                setOrderBuilder.Add(new ViewId(viewCacheEntry.Id), documentationSetViewData.Subtype, documentationSetViewData.Position);
            }
            return setOrderBuilder.Build();
        }

        /// <summary>
        /// Picks the edge that matches the move. For Up, a view first in its subtype is outermost,
        /// which makes CanExecute return false; for Down, the last view in its subtype is.
        /// </summary>
        private bool IsOutermostInSubtype(DocumentationSetOrder order, ViewId viewId)
        {
            switch (Direction)
            {
                case DocumentationSetViewMoveDirection.Up:
                    return order.IsFirstInSubtype(viewId);
                case DocumentationSetViewMoveDirection.Down:
                    return order.IsLastInSubtype(viewId);
                default:
                    throw new ArgumentOutOfRangeException(nameof(Direction), Direction, null);
            }
        }
    }
}
