/*
 * Validates product insertion by refusing a product that is already deprecated, whatever the
 * destination is, and reports the refusal with a localized message naming the product.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Implementation.Resources;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Prevents attempts to insert products that are deprecated to their destination context.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class InsertedProductAvailabilityChecker : IProductInsertionValidator
{
	/// <inheritdoc/>
	public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct,
		[MaybeNullWhen(true)]
		out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(newProduct);

		// The destination is never checked, so a deprecated product is refused everywhere.
		if (newProduct.Deprecated)
		{
			errorDescription = Strings.CannotInsertDeprecatedProduct(newProduct.GetProductName());
			return false;
		}

		// Null on success matches the MaybeNullWhen(true) contract.
		errorDescription = null;
		return true;
	}
}
