/*
 * Builds product tree items from cached product descriptor entries. Each item starts with the
 * descriptor's name, or a loading text, and is paired with an updater that later copies the
 * descriptor's name, families and top instances into it.
 */
using System;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.Resources;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;

namespace Eldeza.Product.Gui
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductItemStore : ConcurrentProductItemStoreBase, IConcurrentProductItemStore, IConcurrentProductStructureSortingConfigurator
    {
        public ConcurrentProductItemStore(IConcurrentDataCacheWithCreation<IProductGuiDescriptor> productDescriptorDataCache)
            : base(productDescriptorDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(productDescriptorDataCache);
        }

        protected override StructureItemWithInvalidator CreateProductItem(IDataCacheEntry<IProductGuiDescriptor> productEntry)
        {
            Guard.ThrowIf.Argument.IsNull(productEntry);

            // When GetData yields null, the name falls back to the Loading resource string.
            var productName = productEntry.GetData()?.Name ?? Strings.Loading;
            var productId = new ProductId(productEntry.Id);
            var productItem = new ProductStructureItem(productName, productId, ItemComparer);
            // The closure captures productEntry, so each call of the updater rereads that same
            // cache entry.
            var updater = new Action<ProductStructureItem>(item => UpdateProductItem(productEntry, item));
            return new StructureItemWithInvalidator(productItem, updater);
        }

        private void UpdateProductItem(IDataCacheEntry<IProductGuiDescriptor> productInstanceEntry, ProductStructureItem item)
        {
            // If TryGetData fails, the item is left unchanged and keeps its earlier name and
            // children.
            if (productInstanceEntry.TryGetData(out var data))
            {
                item.Name = new FormattedText(data.Name);
                // Items refreshed here are always marked as not being an instance of an
                // aggregating product.
                item.IsInstanceOfIfcModelAggregatingProduct = false;
                SynchronizeItems(item, data.Families, data.TopProductInstances);
            }
        }
    }
}
