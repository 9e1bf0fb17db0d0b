using Eldeza.Container;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

/// <summary>
/// Builds the product tree a dependency dialog shows, through the provider of the product's category.
/// </summary>
internal interface IConcurrentProductStructureTreeSelector
{
    ProductStructureItem CreateTree(ILifetime lifetime, IDataCacheEntry<IProductData> product);
}
