/*
 * Declares one asynchronous operation, ShowAsync, that takes a product's data-cache entry together
 * with one SingleFamilyProperty and returns a Task for callers to await.
 */
using Eldeza.Application;
using Eldeza.AsyncEx;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
    internal interface IConcurrentDependentFieldSettingWindowService
    {
        Task ShowAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property);
    }
}
