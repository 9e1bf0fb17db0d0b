/*
 * Before a product instance is added, copies the current system carried by the source view's
 * families onto the new instance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Product insertion hook that sets CurrentSystem to the product instance.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CurrentSystemSetterInsertionHook : IProductInsertionHook
{
	/// <inheritdoc />
	public void OnProductAdding(IProduct destinationProduct, IProductInstance productInstance, IProductView productView)
	{
		Guard.ThrowIf.Argument.IsNull(productView);
		Guard.ThrowIf.Argument.IsNull(productInstance);

		// The destination product is not consulted, so only the view determines the applied
		// system.
		CurrentSystemHelper.ApplySystemFromSource(productInstance, productView.AsFamilyComposition());
	}
}
