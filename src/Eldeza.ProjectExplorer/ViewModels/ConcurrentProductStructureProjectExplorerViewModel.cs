/*
 * Shows the product structure tree for one selected product in the project explorer and keeps that
 * tree's selection in step with the application-wide selection set. A product id reaches
 * OnProductSelected, the item store yields the tree root for it, and setting the root also hands
 * it to the filtering provider. Selection flows both ways: SelectionChangedAsync publishes what
 * the user picked in this tree, while OnRaise receives selections published elsewhere, drops
 * echoes from this type, and raises unselect and then select events for the view. _syncRoot guards
 * the tree root, the selected id set and the product-selected flag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.ProductSelectionSet;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Documents;

namespace Eldeza.ProjectExplorer.ViewModels
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentProductStructureProjectExplorerViewModel :
		IConcurrentProductStructureProjectExplorerViewModel,
		IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationByTimerStrategy,
			IUIThreadRaiseExecutorStrategy>,
		IConcurrentEventSubscriber<object, ComponentUnselectedEventArgs, IPublicationByTimerStrategy,
			IUIThreadRaiseExecutorStrategy>
	{
		private readonly IConcurrentProductItemStore _productItemStore;
		private readonly IConcurrentEventPublisher _eventPublisher;
		private readonly IConcurrentClientRepository _clientRepository;
		private readonly object _syncRoot = new();
		/// <summary>
		/// Root of the displayed product tree; null while no product is selected.
		/// </summary>
		private ProductStructureItem _productItemViewModel;
		/// <summary>
		/// Set by SelectProduct so that SelectionChangedAsync swallows exactly one empty selection
		/// that follows it.
		/// </summary>
		private bool _isProductSelected;

		public event EventHandler<SelectedItemsChangedEventArgs> OnItemsSelected;

		public event EventHandler<EventArgs> OnItemsUnselected;

		public event PropertyChangedEventHandler PropertyChanged;

		public ConcurrentProductStructureProjectExplorerViewModel(IConcurrentProductItemStore productItemStore,
			IConcurrentEventPublisher eventPublisher,
			IContextMenuProvider<ProductStructureItem> productStructureContextMenuProvider,
			IConcurrentClientRepository clientRepository)
		{
			ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
			ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
			ThrowIf.Argument.IsNull(productItemStore, nameof(productItemStore));
			ThrowIf.Argument.IsNull(productStructureContextMenuProvider, nameof(productStructureContextMenuProvider));

			_productItemStore = productItemStore;
			// Store changes reach the filter through OnItemStoreChanged, which re-filters only the
			// changed items.
			_productItemStore.ItemStoreChanged += OnItemStoreChanged;

			// The incoming strategies are ignored and replaced by two comparers, told apart by
			// Priority 0 and 1, both ascending.
			_productItemStore.UpdateSortingStrategies(strategies =>
				new IProductStructureSortingStrategy[]
				{
					new ProductStructureItemByIfcModelAggregatingProductInstanceComparer
					{
						Priority = 0,
						Ascending = true,
					},
					new ProductStructureItemByNameComparer
				{
					Priority = 1,
					Ascending = true,
				}
				}
			);

			// The visibility filter is installed on the store itself, so hidden instances are
			// decided there for every tree it creates.
			_productItemStore.SetInstanceVisibilityFilter(new DocumentationProjectInstanceHidingFilter());

			_eventPublisher = eventPublisher;

			ContextMenuProvider = productStructureContextMenuProvider;
			_clientRepository = clientRepository;
		}

		private void OnItemStoreChanged(object sender, ProductItemStoreChangedEventArgs e)
		{
			_filterProviderImp.InvokeFilterIncrementally(e.ChangedItems);
		}

		public ProductStructureItem ProductItemViewModel
		{
			get => _productItemViewModel;
			// Root and filter tree change under one lock, so a reader holding _syncRoot never sees
			// a root the filter has not been given.
			private set
			{
				lock (_syncRoot)
				{
					_productItemViewModel = value;
					_filterProviderImp.SetTree(value);
					OnPropertyChanged();
				}
			}
		}

		public SelectionMode SelectionMode => SelectionMode.Multiple;
		private readonly FilteringTreeProvider<ProductStructureItem> _filterProviderImp =
			new FilteringTreeProvider<ProductStructureItem>(true);
		public IFilterProvider FilterProvider => _filterProviderImp;
		public IContextMenuProvider ContextMenuProvider { get; }

		/// <summary>
		/// Last selection this tree published or accepted; incoming sets equal to it are skipped as
		/// no-ops.
		/// </summary>
		private ConstantSet<InstanceId> _selectedItems = ConstantSet<InstanceId>.Empty;

		Task IConcurrentProductStructureViewModel.SelectionChangedAsync(ConstantSet<InstanceId> selectionsSet)
		{
			// Rejects a default-initialized set whose IsValid is false.
			ThrowIf.Argument.IsStructNotInitialized(selectionsSet.IsValid, nameof(selectionsSet));

			lock (_syncRoot)
			{
				// The first empty selection after a product is selected is consumed and not
				// published, which also clears the flag; a second empty selection goes through.
				if (_isProductSelected && selectionsSet.IsEmpty)
				{
					// to prevent unselect in project explorer product structure when we publish selectionChanged empty
					_isProductSelected = false;
					return Task.CompletedTask;
				}

				// initialize big chain of events from real product structure
				_selectedItems = selectionsSet;
				// Stores the set before publishing so that a later OnRaise with the same ids sees
				// no change.
				SelectionSetChangedEventArgs selectionSetChangedEventArgs =
					new(_selectedItems, this);
				_eventPublisher.Publish(typeof(ConcurrentProductStructureProjectExplorerViewModel),
					selectionSetChangedEventArgs);
			}

			return Task.CompletedTask;
		}

		public void OnProductSelected(ProductId? productId)
		{
			// A null id or a product listed as deprecated by the client repository clears the tree
			// instead of showing it.
			if (!productId.HasValue || IsProductDeprecated(productId.Value))
			{
				UnselectProduct();
				return;
			}

			SelectProduct(productId.Value);
		}

		private bool IsProductDeprecated(ProductId productId)
		{
			// The deprecated list is fetched from the repository on every selection.
			return _clientRepository.GetDeprecatedProductsData().DeprecatedProductIds.Contains(productId);
		}

		private void SelectProduct(ProductId productId)
		{
			ProductStructureItem newItem = _productItemStore.GetOrCreate(productId);

			// do not reset data source for view model when the same product will be displayed once again
			if (!newItem.Equals(ProductItemViewModel))
			{
				// Only a different item replaces the root and re-runs the current filter; choosing
				// the same product again keeps the existing tree and its filter state.
				ProductItemViewModel = newItem;
				FilterProvider.InvokeFilter();
			}

			// Set even when the product was already shown, so the next empty selection is still
			// swallowed.
			_isProductSelected = true;
		}

		private void UnselectProduct()
		{
			// The setter also clears the filter tree and raises PropertyChanged.
			ProductItemViewModel = null;
			_selectedItems = ConstantSet<InstanceId>.Empty;
			_isProductSelected = false;
		}

		public void ResetSearchFilter()
		{
			FilterProvider.Filter = string.Empty;
		}

		public Task OnRaise(EventPack<SelectionSetChangedEventArgs> pack)
		{
			ThrowIf.Argument.IsNull(pack, nameof(pack));

			lock (_syncRoot)
			{
				// With no tree shown there is nothing to mark, so incoming selections are dropped.
				if (ProductItemViewModel is null)
				{
					return Task.CompletedTask;
				}

				// only the last selection in the pack matters
				SelectionSetChangedEventArgs eventArgs = pack.Last().EventArgs;

				// Only the last event of the pack is used; any sender of this type is skipped, not
				// just this instance.
				if (eventArgs.Sender is ConcurrentProductStructureProjectExplorerViewModel)
				{
					// if the event was published by this view model, ignore it
					return Task.CompletedTask;
				}

				(ConstantSet<InstanceId> existingIds, List<ProductStructureItem> containedItems) =
					GetExistingIdsWithItems(eventArgs.InstanceIds);

				// Example: stored {a, b}, incoming {a, b, c} where c is not in the store; the
				// filtered set is {a, b}, so no events are raised.
				if (existingIds.SetEquals(_selectedItems))
				{
					return Task.CompletedTask;
				}

				// Unselect always fires first, so the view clears before applying; an incoming set
				// with no known ids yields only the unselect.
				OnItemsUnselected?.Invoke(this, EventArgs.Empty);

				if (existingIds.Any())
				{
					OnItemsSelected?.Invoke(this, new SelectedItemsChangedEventArgs(containedItems));
				}

				// Unknown ids are not kept, only the ones found in the store.
				_selectedItems = existingIds;
				return Task.CompletedTask;
			}
		}

		/// <summary>
		/// Ignores the pack's content and clears the product tree; only the ProductItemViewModel
		/// setter takes the lock here.
		/// </summary>
		public Task OnRaise(EventPack<ComponentUnselectedEventArgs> pack)
		{
			// ignore pack and whole message content - just unselect current product
			UnselectProduct();
			return Task.CompletedTask;
		}

		private (ConstantSet<InstanceId> existingIds, List<ProductStructureItem> containedItems)
			GetExistingIdsWithItems(ConstantSet<InstanceId> instanceIds)
		{
			// Only ids that have an item in the store come back as items.
			List<ProductStructureItem> containedItems =
				_productItemStore.GetExistingContentItems(instanceIds);

			// Example: 3 ids requested and 3 items found returns the original set; 2 found
			// rebuilds the set from those 2 items' ids.
			return containedItems.Count == instanceIds.Count
				? (instanceIds, containedItems)
				: (containedItems.Select(item => item.Id.AsUntyped()).ToConstantSet(), containedItems);
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
