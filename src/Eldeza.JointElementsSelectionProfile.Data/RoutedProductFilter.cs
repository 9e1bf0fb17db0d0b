/*
 * Builds an immutable chain of product predicates, starting from AnyProductAllowed. Each Add
 * method leaves the current instance unchanged and returns a new filter with one more predicate
 * appended. IsProductAllowed passes a product only when every predicate accepts it, so each added
 * call narrows the allowed products.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile.Data;

public sealed partial class RoutedProductFilter : IRoutedProductFilter
{
	private RoutedProductFilter(ConstantList<Predicate<ProductId>> productFilters)
	{
		_productFilters = productFilters;
	}


	public static readonly RoutedProductFilter AnyProductAllowed = new RoutedProductFilter(ConstantList<Predicate<ProductId>>.Empty);
		


	public RoutedProductFilter AddSelectionProfileFiltering(ConstantDictionary<ProductId, JointElementsProfileMatch> productMatchesBySelectionProfile)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productMatchesBySelectionProfile.IsValid, nameof(productMatchesBySelectionProfile));
		
		// Allows only products that appear as keys in the profile match dictionary. The match
		// values themselves are not consulted.
		return new RoutedProductFilter(AddFilter(_productFilters, id => productMatchesBySelectionProfile.ContainsKey(id)));
	}
	
	public RoutedProductFilter AddExplicitlyAllowedProductsFiltering(ConstantSet<ProductId> allowedProductIds)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(allowedProductIds.IsValid, nameof(allowedProductIds));
		
		return new RoutedProductFilter(AddFilter(_productFilters, id => allowedProductIds.Contains(id)));
	}
	
	public RoutedProductFilter AddExplicitlyExcludedProductsFiltering(ConstantSet<ProductId> excludedProductIds)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(excludedProductIds.IsValid, nameof(excludedProductIds));
		
		// Negates the set test, so products in the set fail and all other products pass.
		return new RoutedProductFilter(AddFilter(_productFilters, id => !excludedProductIds.Contains(id)));
	}
	
	
	/// <summary>
	/// A product is allowed when every predicate of the chain passes it; the empty chain passes
	/// every product.
	/// </summary>
	public bool IsProductAllowed(ProductId productId)
	{
		// Predicates run in the order they were added and stop at the first rejection.
		foreach (Predicate<ProductId> filter in _productFilters)
		{
			if (!filter(productId))
				return false;
		}

		return true;
	}


	private static ConstantList<Predicate<ProductId>> AddFilter(
		ConstantList<Predicate<ProductId>> productFilters, 
		Predicate<ProductId> filter)
	{
		// Capacity covers the copied predicates plus the new one. The source list is copied and
		// never modified.
		var builder = ConstantList.CreateBuilder<Predicate<ProductId>>(productFilters.Count + 1);
	
		builder.AddRangeReadOnly(productFilters);
		builder.Add(filter);
		
		return builder.MoveToConstant();
	}


	private readonly ConstantList<Predicate<ProductId>> _productFilters;
}
