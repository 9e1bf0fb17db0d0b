/*
 * Subscribes each observer to the subscription service at construction and keeps the returned
 * subscriptions. Disposing the instance disposes every subscription, ending delivery to all
 * observers.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Notification;
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.Notification.Gui;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class NotificationObserverRegistrator : Disposable
{
    /// <summary>
    /// One entry per subscribed observer, in the order of the observer list.
    /// </summary>
    private readonly List<IDisposable> _unsubscribers = new();

    public NotificationObserverRegistrator(IConcurrentSubscriptionService subscriptionService,
        IReadOnlyList<IObserver<NotifyData>> notificationObservers)
    {
        ThrowIf.Argument.IsNull(notificationObservers);
        ThrowIf.Argument.IsNull(subscriptionService);

        // An empty observer list subscribes nothing, and disposal then has nothing to release.
        foreach (var observer in notificationObservers)
        {
            var unsubscriber = subscriptionService.Subscribe(observer);
            _unsubscribers.Add(unsubscriber);
        }
    }

    protected override void FreeManagedResources()
    {
        foreach (var unsubscriber in _unsubscribers)
        {
            // Each returned IDisposable ends its own subscription.
            unsubscriber.Dispose();
        }
    }
}
