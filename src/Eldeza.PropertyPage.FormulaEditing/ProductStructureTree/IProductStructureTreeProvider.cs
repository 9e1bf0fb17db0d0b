using Eldeza.Container;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

/// <summary>
/// The product tree of the products of one category.
/// </summary>
internal interface IProductStructureTreeProvider
{
    CategoryName Category { get; }

    ProductStructureItem CreateTree(ILifetime lifetime, ProductId productId);
}
