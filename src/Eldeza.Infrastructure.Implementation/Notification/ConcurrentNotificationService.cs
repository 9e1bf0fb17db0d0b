/*
 * Front for INotificationSubscriber. Notify packs a message, title and icon into a NotifyData and
 * passes it on, Subscribe registers an observer with the same subscriber, and disposing this
 * service disposes the subscriber. The subscriber also has to implement IObservable of NotifyData
 * and IDisposable, since both are reached by casting it.
 */
using System;
using Eldeza.Infrastructure.Model.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.Infrastructure.Implementation.Notification
{
    /// <inheritdoc cref="IConcurrentNotificationService" />
    public sealed class ConcurrentNotificationService : Disposable, IConcurrentNotificationService, IConcurrentSubscriptionService
    {
        /// <inheritdoc />
        public IDisposable Subscribe(IObserver<NotifyData> observer)
        {
            Guard.ThrowIf.Argument.IsNull(observer, nameof(observer));
            // The cast throws InvalidCastException when the injected subscriber is not observable;
            // NotificationSubscriber and its logging proxy both implement that interface.
            return ((IObservable<NotifyData>)_notificationSubscriber).Subscribe(observer);
        }


        /// <inheritdoc />
        public void Notify(string message, string title, Icon icon)
        {
            Guard.ThrowIf.Argument.IsNull(title, nameof(title));
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            NotifyData notifyData = new NotifyData(message, title, icon);
            _notificationSubscriber.Notify(notifyData);
        }


        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            ((IDisposable)_notificationSubscriber).Dispose();
        }


        /// <inheritdoc />
        public ConcurrentNotificationService(INotificationSubscriber notificationSubscriber)
        {
            Guard.ThrowIf.Argument.IsNull(notificationSubscriber, nameof(notificationSubscriber));
            _notificationSubscriber = notificationSubscriber;
        }


        private readonly INotificationSubscriber _notificationSubscriber;
    }
}
