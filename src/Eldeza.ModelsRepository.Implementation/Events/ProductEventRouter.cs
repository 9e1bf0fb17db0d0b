/*
 * Gives product subscribers a fluent way to listen for changes to a product's family and instance
 * reference collections. Each Subscribe method checks the handler for null and passes it, together
 * with the matching product field id, to one RepositoryEventRouter typed on IProduct. It then
 * returns the same router so that calls can be chained. The two strategy type arguments are passed
 * through unchanged, so they decide how matching events are published and raised.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation.Events
{
    internal sealed class ProductEventRouter<TPublishStrategy, TRaiseExecutorStrategy> : IProductEventRouter
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        
    {
        /// <summary>
        /// Built once in the constructor around the internal concurrent router, so every
        /// subscription made through this product router is registered on that one instance.
        /// </summary>
        private readonly RepositoryEventRouter<IProduct, TPublishStrategy, TRaiseExecutorStrategy> _eventRouter;

        internal ProductEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
        {
            Guard.ThrowIf.Argument.IsNull(eventRouterInternal);

            _eventRouter = new (eventRouterInternal);
        }

        public IProductEventRouter SubscribeOnChangeFamilyCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            // The overload is chosen by the event args type of the action. Changed, added and
            // removed handlers all filter on the same Families field, but each one subscribes for
            // its own event args type.
            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

            return this;
        }

        public IProductEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

            return this;
        }

        public IProductEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

            return this;
        }

        public IProductEventRouter SubscribeOnChangeInstanceCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            // The instance handlers filter on ProductInstances instead of Families; apart from
            // that, the three instance methods mirror the family ones.
            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

            return this;
        }

        public IProductEventRouter SubscribeOnAddInstances(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

            return this;
        }

        public IProductEventRouter SubscribeOnRemoveInstances(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

            return this;
        }

        [CodeReview(
            "event arguments should contain field id which was changed. " +
            "Consider adding new methods to register anonymous handler for field changes")]
        public IProductEventRouter SubscribeOnChangeAnyCollections(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            // This uses the list overload, so one handler fires for a changed event on any of the
            // three fields in AllCollectionFields.
            _eventRouter.OnReferenceCollection(action, AllCollectionFields);

            return this;
        }

        /// <summary>
        /// The list includes Views, which has no dedicated subscribe method on this router, so on
        /// this router, changes to Views reach handlers only through
        /// SubscribeOnChangeAnyCollections.
        /// </summary>
        private static readonly ConstantList<DataReferenceCollectionFieldId> AllCollectionFields = 
            ConstantList.Create(ProductDataFieldIds.ProductInstances, ProductDataFieldIds.Families, ProductDataFieldIds.Views);
    }
}
