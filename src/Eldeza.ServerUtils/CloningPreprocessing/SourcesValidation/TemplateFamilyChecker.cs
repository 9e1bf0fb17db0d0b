/*
 * Limits what may be cloned into a product that holds a template product. Only families whose type
 * is assignable to one of four listed interfaces are accepted there. A destination with no
 * template product imposes no limit. The view context, connection and cloneable-object checker are
 * never read.
 */
using System;
using System.Linq;
using Eldeza.Container.Helpers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Resources = Eldeza.ServerUtils.Resources.Strings;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation
	;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
[ApplyCallLogger]
internal sealed class TemplateFamilyChecker : IFamilyCloningValidator
{
	#region Implementation of IFamilyCloningValidator

	public bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
		IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection, ICloneableObjectChecker cloneableObjectChecker,
		out string errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(destinationProduct,	nameof(destinationProduct));
		Guard.ThrowIf.Argument.IsNull(newFamily,			nameof(newFamily));

		// A destination without a template product accepts any family, with no error text.
		if (!TryGetTemplateProduct(destinationProduct, out ReadOnlyProductPredefinedFamily<ITemplateProduct> templateProduct))
		{
			errorDescription = null;
			return true;
		}

		// Example: a family type implementing ILeaderBase matches the second entry and passes,
		// while one matching none of the four is refused.
		if (!_allowedFamilies.Any(allowedFamily => newFamily.FamilyDescription.FamilyType.IsAssignableTo(allowedFamily)))
		{
			// The message names the template product's family, not the family being cloned.
			errorDescription = Resources.Strings.NotAllowedInTemplate(templateProduct.AsRepositoryObject().FamilyDescription.Name);
			return false;
		}

		errorDescription = null;
		return true;
	}

	#endregion

	private static bool TryGetTemplateProduct(IReadOnlyProduct destinationProduct,
		out ReadOnlyProductPredefinedFamily<ITemplateProduct> templateProduct)
	{
		// With no match, SingleOrDefault yields the default value and IsValid decides the result.
		// System.Linq's SingleOrDefault throws if more than one template product is present.
		templateProduct = destinationProduct.GetPredefinedFamilies<ITemplateProduct>().SingleOrDefault();
		return templateProduct.IsValid;
	}

	/// <summary>
	/// Matching uses IsAssignableTo, so any type implementing one of these interfaces is accepted,
	/// not only the exact interface.
	/// </summary>
	private readonly ConstantList<Type> _allowedFamilies = ConstantList.Create(
		typeof(IGraphicSymbol),
		typeof(ILeaderBase),
		typeof(ITemplateLeaderReference),
		typeof(IDwgViewTemplateFilteringFamily)
	);
}
