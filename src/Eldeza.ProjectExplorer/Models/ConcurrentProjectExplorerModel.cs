/*
 * Connects one project scope to the shared project explorer view model. On construction it builds
 * the repository tree item and a subscriber for it, then gives the view model that item, a
 * change-session notifier and a product structure view model. Disposal undoes these assignments
 * and clears the selection set map. In between, it handles four event kinds, each under one lock,
 * and acts only on the last event in each pack. View activation and view-in-tree requests select a
 * view, product-in-tree requests select a product, and a view selection change selects the product
 * that shares the view's model id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Scaffolding;
using Eldeza.ProductSelectionSet;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core;

namespace Eldeza.ProjectExplorer.Models
{
    /// <summary>
    /// One instance is shared within each lifetime scope that matches the project tag, so the view
    /// model wiring below is done once per such scope.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectExplorerModel : BaseDisposable,
        IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {
        private readonly IConcurrentProjectExplorerViewModelProvider _projectExplorerViewModelProvider;
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentSelectionSetMap _selectionSetMap;
        private readonly IConcurrentUIDispatcherManager _dispatcherManager;
        /// <summary>
        /// Serializes the four OnRaise handlers, so their repository reads and view model writes
        /// never interleave.
        /// </summary>
        private readonly Object _syncRoot = new();

        public ConcurrentProjectExplorerModel(
            IConcurrentProjectExplorerViewModelProvider projectExplorerViewModelProvider,
            IRepositoryItemBuilder repositoryItemBuilder,
            IAsyncLifetime lifetime,
            IFactory<RepositoryItem, Eldeza.Windows.Input.TreeViewItem.IFilterProvider, IRepositoryItemSubscriber> repositoryItemSubscriberFactory,
            IConcurrentProductStructureProjectExplorerViewModel productStructureViewModel,
            IConcurrentClientRepository clientRepository,
            IConcurrentSelectionSetMap selectionSetMap,
            IConcurrentProjectTreeChangeSessionNotifier changeSessionNotifier,
            IConcurrentUIDispatcherManager dispatcherManager)
        {
            Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
            Guard.ThrowIf.Argument.IsNull(projectExplorerViewModelProvider, nameof(projectExplorerViewModelProvider));
            Guard.ThrowIf.Argument.IsNull(repositoryItemBuilder, nameof(repositoryItemBuilder));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(repositoryItemSubscriberFactory, nameof(repositoryItemSubscriberFactory));
            Guard.ThrowIf.Argument.IsNull(productStructureViewModel, nameof(productStructureViewModel));
            Guard.ThrowIf.Argument.IsNull(selectionSetMap, nameof(selectionSetMap));
            Guard.ThrowIf.Argument.IsNull(changeSessionNotifier, nameof(changeSessionNotifier));
            Guard.ThrowIf.Argument.IsNull(dispatcherManager, nameof(dispatcherManager));

            _projectExplorerViewModelProvider = projectExplorerViewModelProvider;
            _clientRepository = clientRepository;
            _selectionSetMap = selectionSetMap;
            _dispatcherManager = dispatcherManager;

            var repositoryItem = repositoryItemBuilder.Build();
            // The returned subscriber is discarded because this class keeps no reference to it. It
            // receives the lifetime, the new item and the view model's filter provider.
            _ = repositoryItemSubscriberFactory.Create(
                lifetime,
                repositoryItem,
                _projectExplorerViewModelProvider.ProjectExplorerViewModel.FilterProvider);

            // Only the root item assignment goes through the dispatcher, and it is not awaited, so
            // it may complete after the constructor returns. The two view model assignments below
            // run on the calling thread.
            _ = _dispatcherManager.InvokeAsync(
                () => _projectExplorerViewModelProvider.ProjectExplorerViewModel.RepositoryItem = repositoryItem);

            _projectExplorerViewModelProvider.ProjectExplorerViewModel.SetProjectTreeChangeSessionNotifier(changeSessionNotifier);
            _projectExplorerViewModelProvider.ProjectExplorerViewModel.ProductStructureViewModel = productStructureViewModel;
        }

        protected override void FreeManagedResources()
        {
            // Mirrors the constructor: the root item is cleared through the dispatcher without
            // waiting, the rest is cleared synchronously, and then the selection set map is
            // emptied.
            _ = _dispatcherManager.InvokeAsync(
                () => _projectExplorerViewModelProvider.ProjectExplorerViewModel.RepositoryItem = null);
            _projectExplorerViewModelProvider.ProjectExplorerViewModel.ProductStructureViewModel = null;
            _projectExplorerViewModelProvider.ProjectExplorerViewModel.SetProjectTreeChangeSessionNotifier(null);
            _selectionSetMap.Clear();
        }

        public Task OnRaise(EventPack<ViewActivatedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                // Only the newest event in the pack is applied, because each one selects a view
                // and would be overwritten by the next. The pack is expected to be non-empty.
                var message = pack.Last();
                _projectExplorerViewModelProvider.ProjectExplorerViewModel.SetSelectedView(message.EventArgs.ViewId);
                return Task.CompletedTask;
            }
        }

        public Task OnRaise(EventPack<ViewSelectionSetChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                // Products are read fresh for every pack. For example, a view whose model id is 7
                // selects the first product whose id also has model id 7, and with no match
                // nothing is selected.
                var products = _clientRepository.GetProductsData().Products;
                var message = pack.Last();
                var productId = products.FirstOrDefault(product => product.Id.DataObjectId.ModelId == message.EventArgs.ViewId.DataObjectId.ModelId)?.Id;
                if (productId.HasValue)
                {
                    // The null-conditional skips the call when no structure view model is
                    // attached, as after disposal.
                    _projectExplorerViewModelProvider.ProjectExplorerViewModel.ProductStructureViewModel?.OnProductSelected(new ProductId(productId.Value));
                }

                return Task.CompletedTask;
            }
        }

        public Task OnRaise(EventPack<ProductSelectionInTreeRequestedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                // Picks the newest event by index, the same as Last() above, so earlier requests
                // in the pack are ignored.
                var message = pack[pack.Count - 1];
                _projectExplorerViewModelProvider.ProjectExplorerViewModel.SetSelectedProduct(message.EventArgs.ProductId);
                return Task.CompletedTask;
            }
        }

        public Task OnRaise(EventPack<ViewSelectionInTreeRequestedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                // Handled like a view activation: the view id of the newest request becomes the
                // selected view.
                var message = pack[pack.Count - 1];
                _projectExplorerViewModelProvider.ProjectExplorerViewModel.SetSelectedView(message.EventArgs.ViewId);
                return Task.CompletedTask;
            }
        }
    }
}
