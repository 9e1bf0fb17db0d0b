/*
 * Connects the page data cache controller to family add and remove events from the event router.
 * Subscribe builds one router strategy with timer publication and any-thread execution. It then
 * registers the same two controller handlers for products, views and instances, so a family
 * reference change on any of the three ends in the same invalidation of family compositions.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Events;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPropertyPageDataCacheEventRouterSubscriber : IConcurrentEventRouterSubscriber
{
    private readonly IConcurrentPropertyPageDataCacheController _controller;

    public ConcurrentPropertyPageDataCacheEventRouterSubscriber(
        IConcurrentPropertyPageDataCacheController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        _controller = controller;
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter);

        // Uses the same strategies as the controller's own subscriber interfaces, so these events
        // are batched and executed the same way.
        var routerStrategy = eventRouter
            .With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>();

        routerStrategy.ForProducts()
            .SubscribeOnAddFamilies(_controller.OnFamilyCompositionAdded)
            .SubscribeOnRemoveFamilies(_controller.OnFamilyCompositionRemoved);

        routerStrategy.ForViews()
            .SubscribeOnAddFamilies(_controller.OnFamilyCompositionAdded)
            .SubscribeOnRemoveFamilies(_controller.OnFamilyCompositionRemoved);

        routerStrategy.ForInstances()
            .SubscribeOnAddFamilies(_controller.OnFamilyCompositionAdded)
            .SubscribeOnRemoveFamilies(_controller.OnFamilyCompositionRemoved);
    }
}
