/*
 * Decides whether a product is a repeater of another product or of a product instance, always by
 * inspecting only the repeater's first nested instance.
 */
using System.Linq;
using Eldeza.ModelsRepository.Products;

// ReSharper disable once CheckNamespace
namespace Eldeza.Repeater;

internal static class ProductExtensions
{
	public static bool IsRepeaterOf(this IProduct possibleRepeater, IProduct repetitiveProduct)
	{
		Guard.ThrowIf.Argument.IsNull(possibleRepeater);
		Guard.ThrowIf.Argument.IsNull(repetitiveProduct);

		// IsRepeater is checked first, so First() is reached only for repeaters, and a match needs
		// nothing beyond equal product ids.
		return possibleRepeater.IsRepeater() &&
			   possibleRepeater.NestedInstances.First().Product.ProductId.Equals(repetitiveProduct.ProductId);
	}

	public static bool IsRepeaterOf(
		this IProduct possibleRepeater, 
		IProductInstance repetitiveInstance, IProductInstanceComparer productInstanceComparer)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComparer);
		Guard.ThrowIf.Argument.IsNull(repetitiveInstance);
		Guard.ThrowIf.Argument.IsNull(possibleRepeater);

		if ( !possibleRepeater.IsRepeater() )
			return false;

		// The nested instance must match the candidate field by field through the comparer, which
		// is stricter than an id match.
		var reconstructedInstance = possibleRepeater.NestedInstances.First();
		return productInstanceComparer.AreProductInstancesEqual(repetitiveInstance, reconstructedInstance);
	}
}
