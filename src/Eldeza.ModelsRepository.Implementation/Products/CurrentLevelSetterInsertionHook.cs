using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Product insertion hook that sets CurrentLevelId to the product instance.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CurrentLevelSetterInsertionHook : IProductInsertionHook
{
	/// <inheritdoc />
	public void OnProductAdding(IProduct destinationProduct, IProductInstance productInstance, IProductView productView)
	{
		Guard.ThrowIf.Argument.IsNull(productView);
		Guard.ThrowIf.Argument.IsNull(productInstance);

		// A missing facade and an empty level id both clear the level. A stale level is never
		// copied from a view that has no current level.
		if (!productView.TryGetPredefinedFacade(out IViewCurrentLevel? viewCurrentLevel) ||
		    viewCurrentLevel.LevelId.Equals(InstanceId.Empty))
		{
			// Works even if no transient family in the current object. But is not generic since abstraction is needed
			productInstance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>()
				.EditableFacade().ClearValue(l => l.LevelId);
		}
		else
		{
			// Works even if no transient family in the current object
			productInstance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>()
				.EditableFacade().SetProperty(l => l.LevelId, viewCurrentLevel.LevelId);
		}
	}
}
