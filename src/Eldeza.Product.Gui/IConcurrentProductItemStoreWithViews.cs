using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// The product structure tree items with each product's views and usages folders.
    /// </summary>
    public interface IConcurrentProductItemStoreWithViews
    {
        ProductStructureItem GetOrCreate(ProductId id);
    }
}
