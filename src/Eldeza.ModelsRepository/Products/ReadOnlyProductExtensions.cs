/*
 * Provides extension queries on a read-only product. The repeater checks test for a fixed set of
 * predefined families and nested instances. The name and catalog lookups read optional facades and
 * fall back to the product id or to an empty string.
 */
using Prisarix.Extensions;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ReadOnlyProductExtensions
	{
		public static Boolean IsRepeater([NotNull] this IReadOnlyProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// All four families must be present, and TryGetSingle must succeed on NestedInstances.
			// The single instance it yields is discarded.
			return
				product.ContainsPredefinedFamilies<IPrototype>() &&
				product.ContainsPredefinedFamilies<IAxis>() &&
				product.ContainsPredefinedFamilies<ISpaceGraphicModel>() &&
				product.ContainsPredefinedFamilies<IRepeatAlongAxisParameters>() &&
				product.NestedInstances.TryGetSingle(out IReadOnlyProductInstance? prototypeInductance);
		}

		public static Boolean IsRepeaterOf(this IReadOnlyProduct possibleRepeater, IReadOnlyProduct repetitiveProduct)
		{
			Guard.ThrowIf.Argument.IsNull(possibleRepeater, nameof(possibleRepeater));
			Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));
			// IsRepeaterOf returns false for any product that fails the IsRepeater test, without
			// looking at repetitiveProduct.
			if (possibleRepeater.IsRepeater())
			{
				// First is reached only after the TryGetSingle check in IsRepeater has accepted
				// NestedInstances.
				IReadOnlyProductInstance prototypeInstance = possibleRepeater.NestedInstances.First();
				return prototypeInstance.Product.ProductId.Equals(repetitiveProduct.ProductId);
			}
			return false;
		}

		/// <summary>
		/// Возвращает имя изделия. Если Product name не добавлен, возвращает продукта в виде "#xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx".
		/// </summary>
		public static string GetProductName(this IReadOnlyProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			if (!product.TryGetPredefinedFacade(out IProductName? productNameFacade))
			{
				// The fallback text is whatever ProductId.ToString produces.
				return product.ProductId.ToString();
			}
			return productNameFacade.Name;
		}

		public static string GetProductCatalog(this IReadOnlyProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			if (!product.TryGetPredefinedFacade(out IProductCategorization? productCategorizationFacade))
			{
				// When there is no categorization facade, an empty string is returned instead of
				// null.
				return String.Empty;
			}
			return productCategorizationFacade.Catalog;
		}
	}
}
