/*
 * Registers with a description router so that, when a matching product or view with
 * product-instance layers is routed, that view's layers reach the injected cache controller under
 * the view's id; Subscribe wires the route and UpdateCache forwards each match.
 */
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber :
	IConcurrentRepositoryDescriptionRouterSubscriber
{
	public ConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber(
		IConcurrentProductInstanceUserDefinedLayersDataCacheController cacheController)
	{
		ThrowIf.Argument.IsNull(cacheController);

		_cacheController = cacheController;
	}

	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		// Both stages filter the route, so views are handled only in combination with matching
		// products.
		router
			.ForProducts<IAnyProductDescription>()
			.ForViews<IViewWithProductInstanceLayersDescription>()
			.Do(UpdateCache);
	}

	/// <summary>
	/// Only the view part is read; the product part is unused here.
	/// </summary>
	private void UpdateCache(
		((None, IAnyProductDescription), IViewWithProductInstanceLayersDescription) data) =>
		_cacheController.UpdateIfNeeded(data.Item2.Id, data.Item2.Layers.ToReadOnly());
}
