/*
 * Reuses a product's existing predefined families of one facade type and removes the unused ones
 * on dispose. The families present at construction are indexed by a key derived from their id.
 * Each request hands out and forgets the matching family, or adds a new one to the product if none
 * matches. On dispose, every family never handed out first receives the optional pre-dispose
 * action and is then removed from the product.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Scaffolding;
using Prisarix.Common.CodeConventions.Guard.ThrowIf;

namespace Eldeza.ServerUtils;

public sealed class MultipleFamiliesProvider<T> : Disposable
	where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
{
	private readonly MultipleFamiliesProvider<T, FamilyId> _provider;

	public MultipleFamiliesProvider(IProduct product)
	{
		Argument.IsNull(product);

		// The key is the FamilyId itself.
		_provider = new(product, id => id);
	}

	public ProductPredefinedFamily<T> GetOrAddFamily(FamilyId id) => _provider.GetOrAddFamily(id);

	protected override void FreeManagedResources() => _provider.Dispose();
}

public sealed class MultipleFamiliesProvider<T, TFamilyId> : Disposable
	where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
	where TFamilyId : struct
{
	private readonly IProduct _product;
	private readonly Action<ProductPredefinedFamily<T>, IProduct> _preDisposeAction;
	private readonly Dictionary<TFamilyId, ProductPredefinedFamily<T>> _familiesInProduct;

	public MultipleFamiliesProvider(IProduct product, Func<FamilyId, TFamilyId> specifyType,
		Action<ProductPredefinedFamily<T>, IProduct> preDisposeAction = null)
	{
		Argument.IsNull(specifyType);
		Argument.IsNull(product);

		_product = product;
		_preDisposeAction = preDisposeAction;
		// ToDictionary throws if two families map to the same key.
		_familiesInProduct = product.GetPredefinedFamilies<T>().ToDictionary(i => specifyType(i.Id));
	}

	public ProductPredefinedFamily<T> GetOrAddFamily(TFamilyId? id)
	{
		// Removing the entry means a second request for the same id adds a new family instead of
		// returning the first one again; a null id always adds.
		if (id is not null && _familiesInProduct.Remove(id.Value, out var family))
			return family;

		return _product.AddPredefinedFamily<T>();
	}

	protected override void FreeManagedResources()
	{
		foreach (var family in _familiesInProduct.Values)
		{
			_preDisposeAction?.Invoke(family, _product);
			_product.TryRemoveFamily(family);
		}
	}
}
