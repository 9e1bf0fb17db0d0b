/*
 * Chooses how to build the product structure tree for a product. If its category hierarchy
 * contains a category with a registered provider, that provider builds the tree. Otherwise a
 * fallback item store, created for the given lifetime, returns it. Providers are indexed by
 * category once, in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductStructureTreeSelector : IConcurrentProductStructureTreeSelector
{
	private readonly IReadOnlyDictionary<CategoryName, IProductStructureTreeProvider> _providers;
	private readonly IFactory<IConcurrentProductItemStore> _fallbackProductItemStoreFactory;

	/// <exception cref="ArgumentException"/>
	public ConcurrentProductStructureTreeSelector(
		IReadOnlyList<IProductStructureTreeProvider> providers,
		IFactory<IConcurrentProductItemStore> fallbackProductItemStoreFactory)
	{
		Guard.ThrowIf.Argument.IsNull(providers);
		Guard.ThrowIf.Argument.IsNull(fallbackProductItemStoreFactory);

		// ToDictionary throws if two providers report the same category.
		_providers = providers.ToDictionary(provider => provider.Category);
		_fallbackProductItemStoreFactory = fallbackProductItemStoreFactory;
	}

	public ProductStructureItem CreateTree(ILifetime lifetime, IDataCacheEntry<IProductData> product)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(product);

		var productId = new ProductId(product.Id);

		return
			TryGetProvider(product, out var provider)
			? provider.CreateTree(lifetime, productId)
			: _fallbackProductItemStoreFactory.Create(lifetime).GetOrCreate(productId);
	}

	/// <summary>
	/// Returns false when the product data or its category hierarchy is not available. It walks the
	/// whole hierarchy, so with categories [A, B] and a provider only for B, B's provider is
	/// chosen; providers for both A and B throw.
	/// </summary>
	private bool TryGetProvider(
		IDataCacheEntry<IProductData> product,
		[MaybeNullWhen(false)] out IProductStructureTreeProvider provider)
	{
		provider = null;

		if (!product.TryGetData(out var productData)
		 || !productData.CategoryHierarchy.TryGetData(out var categoryHierarchy))
			return false;

		foreach (var category in categoryHierarchy.Hierarchy)
		{
			if (!_providers.TryGetValue(category, out var next))
				continue;

			if (provider != null)
				throw new InvalidOperationException($"Product {product.Id} has tree providers for two categories: {provider.Category.Name} and {category.Name}");

			provider = next;
		}

		return provider != null;
	}
}
