/*
 * Keeps view names current in the multiple-DWG-view-layout product instance data. For each named
 * view of any product, the registered callback passes the view id and the view name taken from the
 * view's path to the injected updater. Subscribe registers this one callback.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentNamedViewDescriptionRouterSubscriber : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater _nameUpdater;

    public ConcurrentNamedViewDescriptionRouterSubscriber(IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater nameUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(nameUpdater);
        _nameUpdater = nameUpdater;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // Item2 is the view description, and the product half of the pair is unused.
        router
            .ForProducts<IAnyProductDescription>()
            .ForViews<INamedViewDescription>()
            .Do(data => _nameUpdater.UpdateViewName(data.Item2.Id, data.Item2.Path.ViewName));
    }
}
