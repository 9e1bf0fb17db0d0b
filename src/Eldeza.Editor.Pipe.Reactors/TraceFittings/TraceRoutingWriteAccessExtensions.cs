/*
 * Looks up a product by model id and a view by view id through the same write access, and succeeds
 * only when both are found.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

internal static class TraceRoutingWriteAccessExtensions
{
	public static bool TryResolveProductAndView(
		this RepositoryWriteAccess writeAccess,
		ModelId productId,
		ViewId viewId,
		[MaybeNullWhen(false)] out IProduct product,
		[MaybeNullWhen(false)] out IProductView view)
	{
		product = null;
		view = null;

		if (!writeAccess.TryGetProduct(productId, out product))
		{
			return false;
		}

		// If the product is found but the view is not, the method returns false while product
		// stays set.
		return writeAccess.TryGetProductView(viewId, out view);
	}
}
