/*
 * Helpers on mutable product instances: one picks the instance's static graphic family, the other
 * names the instance through the read-only name lookup.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ProductInstanceExtensions
	{
		/// <summary>
		/// Same precedence as the product overload: the compressible graphic wins over the standard
		/// one.
		/// </summary>
		public static bool TryGetStaticGraphicsBase(this IProductInstance productInstance, out ProductInstancePredefinedFamily<IStaticGraphicBase>? graphicBase)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			// Cleared first, so a false return leaves graphicBase null.
			graphicBase = null;
			if (productInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IStaticGraphicCompressible> compressibleGraphic))
			{
				graphicBase = compressibleGraphic.AsPredefined<IStaticGraphicBase>();
				return true;
			}
			// Reached only when no compressible graphic family exists; the standard graphic is
			// then viewed through the same base facade.
			if (productInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IStaticGraphic> standardGraphic))
			{
				graphicBase = standardGraphic.AsPredefined<IStaticGraphicBase>();
				return true;
			}
			return false;
		}

		public static string GetProductInstanceName(this IProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			// The read-only lookup falls back to the instance's data object id when no name facade
			// exists.
			return productInstance.AsReadOnly().GetProductInstanceName();
		}
	}
}
