/*
 * Builds product structure trees for products in the documentation sets category. Each call
 * creates, for the given lifetime and this category, an item store with views, and returns the
 * tree that store gets or creates for the product. The attribute marks the class for automatic
 * registration.
 */
using Eldeza.Container;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

[ProductStructureTreeProvider]
internal sealed class DocumentationSetStructureTreeProvider : IProductStructureTreeProvider
{
	private readonly IFactory<CategoryName, IConcurrentProductItemStoreWithViews> _productItemStoreWithViewsFactory;

	/// <exception cref="ArgumentException"/>
	public DocumentationSetStructureTreeProvider(IFactory<CategoryName, IConcurrentProductItemStoreWithViews> productItemStoreWithViewsFactory)
	{
		Guard.ThrowIf.Argument.IsNull(productItemStoreWithViewsFactory);

		_productItemStoreWithViewsFactory = productItemStoreWithViewsFactory;
	}

	public CategoryName Category => BuiltInCategories.DocumentationSets;

	public ProductStructureItem CreateTree(ILifetime lifetime, ProductId productId)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);

		return _productItemStoreWithViewsFactory.Create(lifetime, Category).GetOrCreate(productId);
	}
}
