using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
    /// <summary>
    /// Shows the window that sets a property's formula.
    /// </summary>
    internal interface IConcurrentFormulaFieldSettingWindowService
    {
        Task ShowAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property);
    }
}
