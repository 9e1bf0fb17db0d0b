/*
 * Provides extension helpers for the mutable IProduct. Name and repeater queries convert the
 * product with AsReadOnly and delegate to the read-only extensions. The remaining helpers look up
 * or add predefined families on the product. Every helper rejects a null product first.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ProductExtensions
	{
		/// <summary>
		/// The compressible family is checked first, so a product that carries both graphic
		/// families returns the compressible one viewed as IStaticGraphicBase. On false,
		/// graphicBase stays null.
		/// </summary>
		public static bool TryGetStaticGraphicsBase(this IProduct product, out ProductPredefinedFamily<IStaticGraphicBase>? graphicBase)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			graphicBase = null;
			if (product.TryGetPredefinedFamily(out ProductPredefinedFamily<IStaticGraphicCompressible> compressibleGraphic))
			{
				graphicBase = compressibleGraphic.AsPredefined<IStaticGraphicBase>();
				return true;
			}
			if (product.TryGetPredefinedFamily(out ProductPredefinedFamily<IStaticGraphic> standardGraphic))
			{
				graphicBase = standardGraphic.AsPredefined<IStaticGraphicBase>();
				return true;
			}
			return false;
		}

		public static bool IsRepeater(this IProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// The result matches ReadOnlyProductExtensions.IsRepeater for the same product.
			return product.AsReadOnly().IsRepeater();
		}

		public static bool IsRepeaterOf(this IProduct possibleRepeater, IProduct repetitiveProduct)
		{
			Guard.ThrowIf.Argument.IsNull(possibleRepeater, nameof(possibleRepeater));
			Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));
			// Both sides are converted to read-only before comparison, so the check is by product
			// id, not by reference.
			return possibleRepeater.AsReadOnly().IsRepeaterOf(repetitiveProduct.AsReadOnly());
		}

		[NotNull]
		public static ProductPredefinedFamily<T> GetOrAddFamily<T>(this IProduct product) where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// An existing family is returned as is. Adding is attempted only when the lookup
			// fails, and a failed add is reported as an invariant failure.
			if (!product.TryGetPredefinedFamily(out ProductPredefinedFamily<T> facadeFamily))
			{
				Guard.ThrowIf.Invariant.Failed(product.TryAddPredefinedFamily(out facadeFamily), $"Can't add absent single family");
			}
			return facadeFamily;
		}

		/// <summary>
		/// Добавляет одиночное семейство и возвращает его. Бросает исключение, если не удалось добавить.
		/// </summary>
		[NotNull]
		public static ProductPredefinedFamily<T> AddFamilyOrThrow<T>(this IProduct product) where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// There is no lookup first. Any false result from TryAddPredefinedFamily throws
			// InvalidOperationException, whereas GetOrAddFamily reports an invariant failure.
			if (!product.TryAddPredefinedFamily(out ProductPredefinedFamily<T> facadeFamily))
			{
				throw new InvalidOperationException($"Can't add absent single family");
			}
			return facadeFamily;
		}

		public static string GetProductName(this IProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// If the product has no name facade, this falls back to the product id string.
			return product.AsReadOnly().GetProductName();
		}
	}
}
