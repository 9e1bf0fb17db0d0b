/*
 * Keeps one repository item in the project explorer filled with its top-level folders and its
 * products, and refreshes the products when data cache entries change. The constructor builds the
 * default folders and applies their stored expanded state through the expander. It then adds the
 * folders to the repository item and runs a first full product update. Changes to project,
 * deprecated product and documentation set data rebuild from the full products data. Changes to
 * category hierarchy, construction and construction mapping data also pass along the ids of the
 * changed products.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using IFilterProvider = Eldeza.Windows.Input.TreeViewItem.IFilterProvider;


namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    [InstancePerRequest( typeof( IProjectLifetimeTag ) )]
    internal sealed class ConcurrentRepositoryItemSubscriber :
        IRepositoryItemSubscriber,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectData>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<CategoryHierarchy>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<DeprecatedProductsData>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<DocumentationSetData>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<ProductConstructionData>,
            TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<ProductConstructionMappingsData>,
            TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
    {
        /// <summary>
        /// The tree node that gets the default folders and whose products every handler updates.
        /// </summary>
        private readonly RepositoryItem _repositoryItem;
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentProductItemManager _productItemManager;


        public ConcurrentRepositoryItemSubscriber(
            IAsyncLifetime lifetime,
            RepositoryItem repositoryItem,
            IFilterProvider filterProvider,
            IFactory<IFilterProvider, IConcurrentProductItemManager> productItemManagerFactory,
            IConcurrentTreeItemExpander treeItemExpander,
            IConcurrentClientRepository clientRepository )
        {
            Guard.ThrowIf.Argument.IsNull( treeItemExpander, nameof( treeItemExpander ) );

            Guard.ThrowIf.Argument.IsNull( productItemManagerFactory, nameof( productItemManagerFactory ) );

            Guard.ThrowIf.Argument.IsNull( filterProvider, nameof( filterProvider ) );

            Guard.ThrowIf.Argument.IsNull( lifetime, nameof( lifetime ) );

            Guard.ThrowIf.Argument.IsNull( repositoryItem, nameof( repositoryItem ) );

            Guard.ThrowIf.Argument.IsNull( clientRepository, nameof( clientRepository ) );

            _repositoryItem = repositoryItem;
            _clientRepository = clientRepository;

            // Built here from the factory rather than injected, so each subscriber gets its own
            // manager made from the given lifetime and filter provider.
            _productItemManager = productItemManagerFactory.Create( lifetime, filterProvider );

            var treeItems = CreateDefaultHierarchyTreeItems();

            // Expanded state is applied before the folders are added to the repository item, so
            // they are already expanded or collapsed as stored when they join it.
            treeItemExpander.SetupTreeItems( treeItems );

            _repositoryItem.AddRange( treeItems );

            // The first product fill runs once the folders are in place; after this, products
            // change only through the event handlers.
            _productItemManager.UpdateProductsFor( _repositoryItem, _clientRepository.GetProductsData(),
                _clientRepository.GetDeprecatedProductsData() );
        }



        /// <summary>
        /// Serves the project data, deprecated products and documentation set subscriptions, which
        /// have no explicit implementation. The pack is not read, and the full product set is
        /// updated.
        /// </summary>
        public Task OnRaise( EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            _productItemManager.UpdateProductsFor( _repositoryItem, _clientRepository.GetProductsData(),
                _clientRepository.GetDeprecatedProductsData() );

            return Task.CompletedTask;
        }


        /// <summary>
        /// Category hierarchy changes pass the ids of the products named in the pack along with the
        /// full data.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<CategoryHierarchy>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            Guard.ThrowIf.Argument.IsNull( pack, nameof( pack ) );

            UpdateChangedProducts( pack );

            return Task.CompletedTask;
        }


        /// <summary>
        /// Construction data changes take the same changed-ids path as category hierarchy changes.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<ProductConstructionData>,
            TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            Guard.ThrowIf.Argument.IsNull( pack, nameof( pack ) );

            UpdateChangedProducts( pack );

            return Task.CompletedTask;
        }


        /// <summary>
        /// Construction mapping changes also take the changed-ids path.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<ProductConstructionMappingsData>,
            TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            Guard.ThrowIf.Argument.IsNull( pack, nameof( pack ) );

            UpdateChangedProducts( pack );

            return Task.CompletedTask;
        }


        /// <summary>
        /// Shared by the three explicit handlers. It still reads the current products and
        /// deprecated products from the client repository, and hands the changed ids to the manager
        /// with them.
        /// </summary>
        private void UpdateChangedProducts( EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            _productItemManager.UpdateChangedProductsFor( _repositoryItem, _clientRepository.GetProductsData(),
                _clientRepository.GetDeprecatedProductsData(), GetChangedProductIds( pack ) );
        }


        /// <summary>
        /// Each event's instance id becomes a product id, and the set drops repeats. A pack with
        /// instance ids A, A and B yields {A, B}, and an empty pack yields an empty set.
        /// </summary>
        private static HashSet<ProductId> GetChangedProductIds( EventPack<TopLevelDataCacheChangedEventArgs> pack )
        {
            var result = new HashSet<ProductId>();

            foreach( var eventMessage in pack.ToReadOnly() )
            {
                result.Add( new ProductId( eventMessage.EventArgs.InstanceId ) );
            }

            return result;
        }


        /// <summary>
        /// The four regular folders use the general hierarchy item, while the trash can has its own
        /// item type. Each item's comparer comes from its own category.
        /// </summary>
        private static CategorizedTreeItem[] CreateDefaultHierarchyTreeItems()
        {
            return new CategorizedTreeItem[]
            {
                CreateTopLevelFolder( BuiltInCategories.Components ),
                CreateTopLevelFolder( BuiltInCategories.Constructions ),
                CreateTopLevelFolder( BuiltInCategories.DocumentationSets ),
                CreateTopLevelFolder( BuiltInCategories.Template ),
                new TrashCanHierarchyTreeItem( BuiltInCategories.TrashCan,
                    CategoryHierarchies.GetItemsComparerForFoldersIn( BuiltInCategories.TrashCan ) )
            };
        }



        /// <summary>
        /// A top-level folder for one built-in category, with its contents sorted by that
        /// category's folder comparer.
        /// </summary>
        private static ProjectExplorerHierarchyTreeItem CreateTopLevelFolder( CategoryName topLevelCategory )
        {
            return new ProjectExplorerHierarchyTreeItem( topLevelCategory,
                CategoryHierarchies.GetItemsComparerForFoldersIn( topLevelCategory ) );
        }
    }
}
