/*
 * Keeps one ProductStructureItem per instance id for products, families and product instances,
 * building each from a data-cache entry and keeping it in step with that entry. Each stored item
 * is paired with an updater that copies name, kind and visibility from the entry's data and, for
 * product instances, reconciles the item's children, creating missing child items as it goes.
 * GetOrCreate seeds a product item through the derived class's CreateProductItem. Change packs
 * delivered to OnRaise rerun the updaters of the affected ids and then raise ItemStoreChanged, and
 * new sorting strategies rerun every updater. All these paths share one dictionary, and each
 * public entry point that touches it takes _syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CollectionsObjectPools;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Product.Gui.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

namespace Eldeza.Product.Gui;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single type")]
internal abstract class ConcurrentProductItemStoreBase
    :
        IConcurrentEventSubscriber<IDataCacheEntry<IProductGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductInstanceGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IFamilyGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Used only by GetOrCreate(ProductId); family and instance entries arrive already resolved
    /// inside the descriptors.
    /// </summary>
    private readonly IConcurrentDataCacheWithCreation<IProductGuiDescriptor> _productDescriptorDataCache;
    /// <summary>
    /// Product, family and instance items share this map under their untyped ids, so an id listed
    /// under two parents maps to one and the same item object.
    /// </summary>
    private readonly Dictionary<InstanceId, StructureItemWithInvalidator> _productStructureItems = new ();
    private readonly object _syncRoot = new ();
    /// <summary>
    /// While this is null, every instance counts as visible.
    /// </summary>
    private IProductStructureInstanceVisibilityFilter? _instanceVisibilityFilter;

    /// <summary>
    /// Raised only by InvalidateItems, and only when at least one id in the pack had a stored item.
    /// </summary>
    public event EventHandler<ProductItemStoreChangedEventArgs>? ItemStoreChanged;

    /// <summary>
    /// The same comparer goes to every family and instance item created here, so updating its
    /// strategies affects all of them at once.
    /// </summary>
    protected ProductStructureItemComparer ItemComparer { get; } = new ();

    protected ConcurrentProductItemStoreBase(IConcurrentDataCacheWithCreation<IProductGuiDescriptor> productDescriptorDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(productDescriptorDataCache);
        _productDescriptorDataCache = productDescriptorDataCache;
    }

    /// <summary>
    /// Does not raise ItemStoreChanged; SortItems only reruns the updaters.
    /// </summary>
    public void UpdateSortingStrategies(IConcurrentProductStructureSortingConfigurator.UpdateStrategiesDelegate updateStrategiesDelegate)
    {
        Guard.ThrowIf.Argument.IsNull(updateStrategiesDelegate);

        ItemComparer.UpdateStrategies(updateStrategiesDelegate.Invoke);
        SortItems();
    }

    public void SetInstanceVisibilityFilter(IProductStructureInstanceVisibilityFilter filter)
    {
        Guard.ThrowIf.Argument.IsNull(filter);

        // Items built earlier keep their current IsVisible until their updater runs again.
        _instanceVisibilityFilter = filter;
    }

    public ProductStructureItem GetOrCreate(ProductId productId)
    {
        lock (_syncRoot)
        {
            if (_productStructureItems.TryGetValue(productId.AsUntyped(), out var item))
            {
                return item.Item;
            }

            // The new item is stored before Invalidate runs its updater, which fills the item from
            // whatever data the entry has.
            var entry = _productDescriptorDataCache.GetOrAddDataCacheEntry(productId.AsUntyped());
            var newItem = CreateProductItem(entry);
            _productStructureItems.Add(entry.Id, newItem);
            newItem.Invalidate();
            return newItem.Item;
        }
    }

    /// <summary>
    /// Ids without a stored item are skipped, so the result can be shorter than instanceIds.
    /// </summary>
    public List<ProductStructureItem> GetExistingContentItems(ConstantSet<InstanceId> instanceIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid);

        var contentItems = new List<ProductStructureItem>(instanceIds.Count);
        lock (_syncRoot)
        {
            foreach (var id in instanceIds)
            {
                if (_productStructureItems.TryGetValue(id, out var item))
                {
                    contentItems.Add(item.Item);
                }
            }

            return contentItems;
        }
    }

    /// <summary>
    /// Takes no lock. Within this class it is reached only from updaters, and those run while
    /// GetOrCreate, InvalidateItems or SortItems hold _syncRoot.
    /// </summary>
    protected ProductStructureItem GetOrAddItem(InstanceId id, Func<StructureItemWithInvalidator> createItem)
    {
        Guard.ThrowIf.Argument.IsNull(createItem);

        return _productStructureItems.GetOrAdd(id, createItem).Item;
    }

    private ProductStructureItem GetOrCreate(IDataCacheEntry<IFamilyGuiDescriptor> familyEntry)
    {
        return GetOrAddItem(familyEntry.Id, () => CreateNewItem(familyEntry, ItemComparer));
    }

    private ProductStructureItem GetOrCreate(IDataCacheEntry<IProductInstanceGuiDescriptor> productInstanceEntry)
    {
        // An existing instance item is returned as it is; only a missing one triggers the subtree
        // build.
        return _productStructureItems.TryGetValue(productInstanceEntry.Id, out var item)
            ? item.Item
            : AddNewProductInstanceItem(productInstanceEntry).Item;
    }

    /// <summary>
    /// Builds the item for instanceEntry and then, breadth first, items for inner instances that
    /// have none yet. Example: A holds family F and a new instance B. The queue starts as [A]. A is
    /// created, F is fetched, B is created and queued, and A receives [F, B]. B is dequeued, found
    /// already stored, and gets its own children.
    /// </summary>
    private StructureItemWithInvalidator AddNewProductInstanceItem(IDataCacheEntry<IProductInstanceGuiDescriptor> instanceEntry)
    {
        // The pooled queue and list go back to their pools when the handlers are disposed at
        // method exit.
        using var _1 = QueuePool<IDataCacheEntry<IProductInstanceGuiDescriptor>>.Instance.GetHandler(out var productInstanceQueue);
        productInstanceQueue.Enqueue(instanceEntry);

        using var _2 = ListPool<ProductStructureItem>.Instance.GetHandler(out var productContentItems);

        while (productInstanceQueue.TryDequeue(out var currentEntry))
        {
            // The factory lambda captures this local copy of the dequeued entry.
            var localCurrentEntry = currentEntry;
            var structureViewItem = _productStructureItems.GetOrAdd(
                currentEntry.Id,
                () => CreateNewItem(localCurrentEntry));

            // An entry without data keeps its placeholder item with no children until its updater
            // runs on later data.
            if (!currentEntry.TryGetData(out var data))
            {
                continue;
            }

            // The list is reused for each dequeued entry. Families are added before instances,
            // which fixes the order in which children are handed to AddRange.
            productContentItems.Clear();
            productContentItems.EnsureCapacity(data.InnerProductInstances.Count + data.InnerFamilies.Count);

            AddInnerFamiliesToProductContentItems(productContentItems, data);
            AddInnerProductInstancesToProductContentItems(productContentItems, data, productInstanceQueue);

            structureViewItem.Item.AddRange(productContentItems);
        }

        // The root was stored on the first pass of the loop, so this lookup finds it.
        return _productStructureItems[instanceEntry.Id];
    }

    private void AddInnerProductInstancesToProductContentItems(
        List<ProductStructureItem> productContentItems,
        IProductInstanceGuiDescriptor productInstanceDescriptor,
        Queue<IDataCacheEntry<IProductInstanceGuiDescriptor>> productInstanceQueue)
    {
        foreach (var innerProductInstance in productInstanceDescriptor.InnerProductInstances)
        {
            var innerItem = _productStructureItems.GetOrAdd(innerProductInstance.Id, () =>
            {
                // Enqueuing happens only inside the factory, so only instances that had no item
                // are walked. An instance that is already stored keeps its children, and an
                // instance that contains itself is not queued again.
                productInstanceQueue.Enqueue(innerProductInstance);
                return CreateNewItem(innerProductInstance);
            });

            productContentItems.Add(innerItem.Item);
        }
    }

    private void AddInnerFamiliesToProductContentItems(
        List<ProductStructureItem> productContentItems,
        IProductInstanceGuiDescriptor productInstanceDescriptor)
    {
        foreach (var innerFamily in productInstanceDescriptor.InnerFamilies)
        {
            var innerItem = GetOrCreate(innerFamily);
            productContentItems.Add(innerItem);
        }
    }

    /// <summary>
    /// Without data the item gets the loading text, is not marked as an aggregating product and is
    /// visible; its updater fills in the real values later.
    /// </summary>
    private StructureItemWithInvalidator CreateNewItem(IDataCacheEntry<IProductInstanceGuiDescriptor> entry)
    {
        var data = entry.GetData();
        var itemName = data?.Name ?? Strings.Loading;
        var productInstanceId = new ProductInstanceId(entry.Id);
        var contentItem = new ProductStructureItem(
            itemName,
            productInstanceId,
            data?.Kind == ProductInstanceKind.IfcModelAggregatingProduct,
            ItemComparer)
        {
            IsVisible = IsInstanceVisible(data)
        };

        return new StructureItemWithInvalidator(
            contentItem,
            item => UpdateProductInstanceItem(entry, item));
    }

    /// <summary>
    /// For example, no filter gives true, and so does a null descriptor; otherwise the filter
    /// decides.
    /// </summary>
    private bool IsInstanceVisible(IProductInstanceGuiDescriptor? instanceDescriptor)
    {
        return instanceDescriptor is null || _instanceVisibilityFilter is null || _instanceVisibilityFilter.IsVisible(instanceDescriptor);
    }

    private static StructureItemWithInvalidator CreateNewItem(
        IDataCacheEntry<IFamilyGuiDescriptor> entry,
        IComparer<ProductStructureItem> comparer)
    {
        var itemName = entry.GetData()?.Name ?? Strings.Loading;
        var familyId = new FamilyId(entry.Id);
        var item = new ProductStructureItem(itemName, familyId, comparer);
        return new StructureItemWithInvalidator(
            item,
            i => UpdateFamilyItem(entry, i));
    }

    /// <summary>
    /// Family items get no children here. Without data, the item is left unchanged.
    /// </summary>
    private static void UpdateFamilyItem(IDataCacheEntry<IFamilyGuiDescriptor> familyEntry, ProductStructureItem item)
    {
        if (!familyEntry.TryGetData(out var family))
        {
            return;
        }

        item.Name = new FormattedText(family.Name);
        item.IsInstanceOfIfcModelAggregatingProduct = false;
    }

    private void UpdateProductInstanceItem(
        IDataCacheEntry<IProductInstanceGuiDescriptor> productInstanceEntry,
        ProductStructureItem item)
    {
        if (!productInstanceEntry.TryGetData(out var productInstance))
        {
            return;
        }

        item.Name = new FormattedText(productInstance.Name);
        item.IsInstanceOfIfcModelAggregatingProduct = productInstance.Kind == ProductInstanceKind.IfcModelAggregatingProduct;
        // The filter is checked again on each update, so a newly set filter takes effect here.
        item.IsVisible = IsInstanceVisible(productInstance);

        SynchronizeItems(
            item,
            productInstance.InnerFamilies,
            productInstance.InnerProductInstances);
    }

    /// <summary>
    /// Reconciles parentItem's non-folder children with the given families and instances. Example:
    /// children F1, I1 and a folder against families [F1, F2] and instances [I2]. I1 is deleted, F1
    /// stays, the folder is left alone, and F2 and I2 are added in that order.
    /// </summary>
    protected void SynchronizeItems(
        FilteringTreeViewItemNode<ProductStructureItem> parentItem,
        ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> actualFamilies,
        ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> actualProductInstances)
    {
        Guard.ThrowIf.Argument.IsNull(parentItem);
        Guard.ThrowIf.Argument.IsStructNotInitialized(actualFamilies.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(actualProductInstances.IsValid);

        using var _1 = HashSetPool<InstanceId>.Instance.GetHandler(out var actualInstanceIds);
        using var _2 = HashSetPool<ProductStructureItem>.Instance.GetHandler(out var childsToDelete);

        actualInstanceIds.EnsureCapacity(actualFamilies.Count + actualProductInstances.Count);
        actualInstanceIds.AddRange(actualFamilies.AsEnumerable().Select(entry => entry.Id));
        actualInstanceIds.AddRange(actualProductInstances.AsEnumerable().Select(entry => entry.Id));

        foreach (var existingChild in parentItem.Items.ToReadOnly())
        {
            // Folder children are neither deleted nor matched against the actual ids.
            if (!existingChild.Id.IsFolder())
            {
                if (!actualInstanceIds.Contains(existingChild.Id.AsUntyped()))
                {
                    childsToDelete.Add(existingChild);
                    continue;
                }

                // Removing matched ids leaves only those that need new child items.
                actualInstanceIds.Remove(existingChild.Id.AsUntyped());
            }
        }

        using var _3 = ListPool<ProductStructureItem>.Instance.GetHandler(out var newChildItems);
        newChildItems.EnsureCapacity(actualInstanceIds.Count);
        foreach (var familyEntry in actualFamilies)
        {
            if (actualInstanceIds.Contains(familyEntry.Id))
            {
                // This fetches the shared family item or creates it, so an existing family node
                // can gain another parent.
                newChildItems.Add(GetOrCreate(familyEntry));
            }
        }

        foreach (var instanceEntry in actualProductInstances)
        {
            if (actualInstanceIds.Contains(instanceEntry.Id))
            {
                // A new instance item is built here together with its whole unseen subtree.
                newChildItems.Add(GetOrCreate(instanceEntry));
            }
        }

        // Both additions and deletions go to the parent in one call.
        parentItem.UpdateItems(newChildItems, childsToDelete);
    }

    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        InvalidateItems(pack);

        return Task.CompletedTask;
    }

    protected void InvalidateItems<TEventArgs>(EventPack<TEventArgs> pack)
        where TEventArgs : AnyLevelDataCacheChangedEventArgs
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // The list is allocated only once a match is found.
        List<ProductStructureItem>? invalidatedItems = null;
        lock (_syncRoot)
        {
            foreach (var eventMessage in pack)
            {
                if (_productStructureItems.TryGetValue(eventMessage.EventArgs.InstanceId, out var invalidator))
                {
                    // A pack that repeats an id runs that updater twice and lists the item twice.
                    // Ids with no stored item are ignored.
                    invalidator.Invalidate();

                    invalidatedItems ??= new List<ProductStructureItem>();
                    invalidatedItems.Add(invalidator.Item);
                }
            }
        }

        // The event is raised after _syncRoot is released.
        if (invalidatedItems is not null)
        {
            ItemStoreChanged?.Invoke(this, new ProductItemStoreChangedEventArgs(invalidatedItems));
        }
    }

    /// <summary>
    /// Re-running every item's update makes each item rebuild its children with the new comparer
    /// strategies. It takes _syncRoot, like the other paths that change the store.
    /// </summary>
    private void SortItems()
    {
        lock (_syncRoot)
        {
            // Updaters can add entries to the dictionary through GetOrAdd, and changing a
            // Dictionary while enumerating it throws, so the values are copied first.
            foreach (var invalidator in _productStructureItems.Values.ToList())
            {
                invalidator.Invalidate();
            }
        }
    }

    protected abstract StructureItemWithInvalidator CreateProductItem(IDataCacheEntry<IProductGuiDescriptor> productEntry);

    /// <summary>
    /// Pairs an item with the update bound to its entry; Invalidate simply applies that update to
    /// the item.
    /// </summary>
    protected readonly record struct StructureItemWithInvalidator(ProductStructureItem Item, Action<ProductStructureItem> ItemInvalidator)
    {
        public void Invalidate()
        {
            ItemInvalidator(Item);
        }
    }
}
