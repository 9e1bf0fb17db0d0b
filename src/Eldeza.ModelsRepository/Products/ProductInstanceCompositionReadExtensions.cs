/*
 * Read-only counterparts of the mutable composition searches. Each search method checks its
 * arguments, builds a filter for a product, a family description or a predefined facade type, and
 * hands it to SelectProductInstances on the composition, passing depthSearch through unchanged.
 * GetProduct maps a composition to the product it stands for.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ProductInstanceCompositionReadExtensions
	{
		/// <summary>
		/// Read-only overloads return IEnumerable rather than List; the caller should not assume
		/// the result is materialised.
		/// </summary>
		public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfProduct([NotNull] this IReadOnlyProductInstanceComposition rootInstanceComposition, [NotNull] IReadOnlyProduct searchProduct, Boolean depthSearch)
		{
			// The search product is checked before the composition, so when both are null the
			// exception names searchProduct.
			Guard.ThrowIf.Argument.IsNull(searchProduct, nameof(searchProduct));
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// Unlike the mutable overload, the product is already read-only, so it goes into the
			// filter without conversion.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfProductFilter(searchProduct, depthSearch));
		}

		[NotNull, ItemNotNull]
		public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfFamily([NotNull, ItemNotNull] this IReadOnlyProductInstanceComposition rootInstanceComposition, [NotNull] IFamilyDescription searchRepositoryFamily, Boolean depthSearch)
		{
			Guard.ThrowIf.Argument.IsNull(searchRepositoryFamily, nameof(searchRepositoryFamily));
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilter(searchRepositoryFamily, depthSearch));
		}

		[NotNull, ItemNotNull]
		public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfFamily<T>([NotNull] this IReadOnlyProductInstanceComposition rootInstanceComposition, Boolean depthSearch) where T : class, IPredefinedFamilyFacade
		{
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// The family to match comes only from the type argument T, so the composition is the
			// one argument to check.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilterT<T>(depthSearch));
		}

		/// <summary>
		/// A composition is either a product itself or an instance, which resolves to its product.
		/// Any other implementation throws InvalidOperationException.
		/// </summary>
		public static IReadOnlyProduct GetProduct(this IReadOnlyProductInstanceComposition productInstanceComposition)
		{
			Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
			// Switch arms are tried in order, so an object implementing both interfaces is
			// returned as itself rather than as its instance's Product.
			return productInstanceComposition switch
			{
				IReadOnlyProduct product => product,
				IReadOnlyProductInstance readOnlyProductInstance => readOnlyProductInstance.Product,
				_ => throw new InvalidOperationException("Unknown composition type")
			};
		}
	}
}
