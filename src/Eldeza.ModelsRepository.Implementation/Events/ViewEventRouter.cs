/*
 * Offers a fluent, view-level counterpart of the product router, limited to the family collection
 * of a product view. Each method checks its handler and subscribes it through a
 * RepositoryEventRouter typed on IProductView, with ProductViewDataFieldIds.Families as the
 * filter. It then returns this for chaining.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Events
{
    internal sealed class ViewEventRouter<TPublishStrategy, TRaiseExecutorStrategy> : IViewEventRouter
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        /// <summary>
        /// Created in the constructor and used only by this router.
        /// </summary>
        private readonly RepositoryEventRouter<IProductView, TPublishStrategy, TRaiseExecutorStrategy> _eventRouter;

        internal ViewEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
        {
            Guard.ThrowIf.Argument.IsNull(eventRouterInternal);

            _eventRouter = new(eventRouterInternal);
        }

        public IViewEventRouter SubscribeOnChangeFamilyCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            // Changed, added and removed handlers all filter on the same Families field. The
            // action's event args type selects the overload, and so selects the kind of event that
            // is delivered.
            _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

            return this;
        }

        public IViewEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

            return this;
        }

        public IViewEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

            return this;
        }
    }
}
