/*
 * Hooks into the resolution of each IConcurrentEventRouterSubscriber component. Every resolved
 * instance gets its own new ConcurrentEventRouter to subscribe through. The resolving lifetime is
 * given a dispose action that cancels those subscriptions and then disposes the router when the
 * lifetime ends.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.Events;

[ResolveReactor(typeof(IProjectLifetimeTag))]
[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class ConcurrentEventRouterSubscriptionApplier :
    ResolveReactor<IConcurrentEventRouterSubscriber>
{
    private readonly IConcurrentEventSubscriberRouterProvider _eventSubscriberRouterProvider;

    public ConcurrentEventRouterSubscriptionApplier(
        IConcurrentEventSubscriberRouterProvider eventSubscriberRouterProvider)
    {
        _eventSubscriberRouterProvider = eventSubscriberRouterProvider;
    }

    public override void OnPreparing(IComponentContext context, Type componentTye)
    {
    }

    public override void OnResolving(IComponentContext context, ILifetime lifetime,
        IConcurrentEventRouterSubscriber instance)
    {
        var eventRouter = new ConcurrentEventRouter(_eventSubscriberRouterProvider);
        // The dispose action is registered in finally, so any subscriptions made before Subscribe
        // throws are still cancelled when the lifetime ends.
        try
        {
            instance.Subscribe(eventRouter);
        }
        finally
        {
            lifetime.AddDisposeAction(() =>
            {
                // Unsubscribing comes before Dispose, because Dispose clears the kept handles and
                // they could no longer be cancelled afterwards.
                eventRouter.UnsubscribeAll();
                eventRouter.Dispose();
            });
        }
    }
}
