/*
 * Validates product insertion, refusing to nest products that carry the non-model family in either
 * role. A view template may still receive graphical layouts. The error message distinguishes
 * documentation sets from other template components.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Implementation.Resources;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Prevents attempts to insert a <see cref="INonModelProduct"/> instance to another product.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class NonModelProductInstanceChecker : IProductInsertionValidator
{
	/// <inheritdoc />
	public bool CanAddProduct(
		IReadOnlyProduct destinationProduct,
		IReadOnlyProduct newProduct,
		[MaybeNullWhen(true)]
		out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(newProduct);
		Guard.ThrowIf.Argument.IsNull(destinationProduct);

		// The rule applies if either side is a non-model product, so such products can neither
		// hold instances nor be placed.
		if (destinationProduct.ContainsPredefinedFamilies<INonModelProduct>() ||
		    newProduct.ContainsPredefinedFamilies<INonModelProduct>())
		{
			// Allow to add graphical layouts to a view template
			if (destinationProduct.ContainsPredefinedFamilies<IDwgViewTemplate>() &&
				newProduct.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>())
			{
				// This exception only applies when the destination is a view template and the new
				// product is a graphical layout.
				errorDescription = null;
				return true;
			}

			// If either side is a documentation set, that message is chosen; otherwise the generic
			// template component message is used.
			errorDescription = destinationProduct.ContainsPredefinedFamilies<IDocumentationSet>() || newProduct.ContainsPredefinedFamilies<IDocumentationSet>()
				? Strings.DocumentationSetsDoNotSupportInstancing
				: Strings.TemplateComponentsDoNotSupportInstancing;
			return false;
		}

		errorDescription = null;
		return true;
	}
}
