/*
 * Provides queries over a product instance composition. Each one packs its matching rule, together
 * with the depthSearch flag, into an IProductInstancesFilter and hands that filter to
 * SelectProductInstances, which returns the matching instances as a list. The rules can match a
 * given product, a family description, one predefined family type, or two predefined family types
 * together.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ProductInstanceCompositionExtensions
	{
		[NotNull, ItemNotNull]
		public static List<IProductInstance> GetInstancesOfProduct([NotNull, ItemNotNull] this IProductInstanceComposition rootInstanceComposition, [NotNull] IProduct searchProduct, Boolean depthSearch)
		{
			// The search argument is checked before the composition, so if both are null the error
			// names searchProduct.
			Guard.ThrowIf.Argument.IsNull(searchProduct, nameof(searchProduct));
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// The filter compares ProductId values, so any instance of the same product matches,
			// whichever object was passed in.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfProductFilter(searchProduct.AsReadOnly(), depthSearch));
		}

		[NotNull, ItemNotNull]
		public static List<IProductInstance> GetInstancesOfFamily([NotNull, ItemNotNull] this IProductInstanceComposition rootInstanceComposition, [NotNull] IFamilyDescription searchRepositoryFamily, Boolean depthSearch)
		{
			Guard.ThrowIf.Argument.IsNull(searchRepositoryFamily, nameof(searchRepositoryFamily));
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// Matching uses ContainsFamilies on each instance with this description.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilter(searchRepositoryFamily, depthSearch));
		}

		[NotNull, ItemNotNull]
		public static List<IProductInstance> GetInstancesOfFamily<T>([NotNull, ItemNotNull] this IProductInstanceComposition rootInstanceComposition, Boolean depthSearch) where T : class, IPredefinedFamilyFacade
		{
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// Only the composition needs a null check, because the criterion is the type argument
			// T.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilterT<T>(depthSearch));
		}

		[NotNull, ItemNotNull]
		public static List<IProductInstance> GetInstancesOfFamiliesCombination<TFamilyFacade1, TFamilyFacade2>([NotNull, ItemNotNull] this IProductInstanceComposition rootInstanceComposition, Boolean depthSearch) where TFamilyFacade1 : class, IPredefinedFamilyFacade where TFamilyFacade2 : class, IPredefinedFamilyFacade
		{
			Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));
			// Each facade type is tested separately, so an instance matches only if it carries
			// both. If either is missing, it is excluded.
			return rootInstanceComposition.SelectProductInstances(new ProductInstancesFilter(instance => instance.ContainsPredefinedFamilies<TFamilyFacade1>() && instance.ContainsPredefinedFamilies<TFamilyFacade2>(), depthSearch));
		}
	}
}
