/*
 * Connects the product families controller to the event router: family add and remove events for
 * products are routed to OnFamiliesAdded and OnFamiliesRemoved under the
 * IPublicationOnPause200MsInEventStormingStrategy publication strategy and the any-thread executor
 * strategy.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal class ConcurrentProductFamiliesDataControllerEventRouterSubscriber : IConcurrentEventRouterSubscriber
    {
        #region Fields

        private readonly IConcurrentProductFamiliesDataController _controller;

        #endregion

        #region Constructors

        public ConcurrentProductFamiliesDataControllerEventRouterSubscriber(IConcurrentProductFamiliesDataController controller)
        {
            ThrowIf.Argument.IsNull(controller);
            _controller = controller;
        }

        #endregion

        #region Implementation of IConcurrentEventRouterSubscriber

        public void Subscribe(IConcurrentEventRouter eventRouter)
        {
            ThrowIf.Argument.IsNull(eventRouter);
            // Both handlers take EventPack arguments, so several routed events can arrive in one
            // call; the controller deduplicates product ids per pack.
            eventRouter.With<IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>()
                .ForProducts()
                .SubscribeOnAddFamilies(_controller.OnFamiliesAdded)
                .SubscribeOnRemoveFamilies(_controller.OnFamiliesRemoved);
        }


        #endregion
    }
}
