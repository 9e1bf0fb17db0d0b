/*
 * Connects container resolution to the broker in two steps for each component context. OnPreparing
 * asks the preparer for the preparations of the component type and stores that list under the
 * context. OnResolving removes the list and hands each preparation the built instance and its
 * async lifetime. An entry therefore lives in the dictionary only between these two calls for the
 * same context.
 */
using System.Collections.Concurrent;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.EventBroker
{
    [ResolveReactor(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentEventSubscriberResolveReactor : ResolveReactor<IConcurrentEventSubscriber>
    {
        private readonly ConcurrentDictionary<IComponentContext, IReadOnlyList<ISubscriberPreparation>>
            _subscriberPreparations = new();

        private readonly IConcurrentEventSubscriptionPreparer _eventSubscriptionPreparer;

        public ConcurrentEventSubscriberResolveReactor(IConcurrentEventSubscriptionPreparer eventSubscriptionPreparer)
        {
            Guard.ThrowIf.Argument.IsNull(eventSubscriptionPreparer);
            _eventSubscriptionPreparer = eventSubscriptionPreparer;
        }

        public override void OnPreparing(IComponentContext context, Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(componentType);

            var eventSubscriptionPreparations = _eventSubscriptionPreparer.Prepare(componentType);

            // TryAdd fails when the same context is prepared twice without a resolve in between.
            // That case throws rather than overwriting the earlier list.
            if (!_subscriberPreparations.TryAdd(context, eventSubscriptionPreparations))
            {
                throw new InvalidOperationException($"Subscriber with context {context} is already exsist");
            }
        }

        public override void OnResolving(IComponentContext context, ILifetime lifetime,
            IConcurrentEventSubscriber instance)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(instance);

            // TryRemove both fetches and clears the entry. A second OnResolving for the same
            // context throws, and so does resolving a context that was never prepared.
            if (!_subscriberPreparations.TryRemove(context, out var eventSubscriptionPreparations))
            {
                throw new InvalidOperationException($"Subscriber {instance} with context {context} is not prepared");
            }

            // This check runs after the entry was removed, so when it throws, the stored
            // preparations are already gone.
            if (lifetime is not IAsyncLifetime asyncLifetime)
            {
                throw new ArgumentException(
                    $"{typeof(IConcurrentEventSubscriber)} has to be resolved with an {typeof(IAsyncLifetime)}");
            }

            // A component type with no subscriber interfaces yields an empty list, and this loop
            // then does nothing.
            foreach (var eventSubscriptionPreparation in eventSubscriptionPreparations)
            {
                eventSubscriptionPreparation.SetSubscriber(instance, asyncLifetime);
            }
        }
    }
}
