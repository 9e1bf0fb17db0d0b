using System;
using System.Windows.Threading;
using Eldeza.Infrastructure.Model.Notification;

namespace Eldeza.CadLoader.ExceptionLogger
{
    /// <summary>
    /// Hands notifications to their observers on the CAD main thread, so the user interface that
    /// observes them is touched only there; errors are reported from a background thread.
    /// </summary>
    internal sealed class DispatcherNotificationSubscriber : INotificationSubscriber, IObservable<NotifyData>
    {
        private readonly INotificationSubscriber _notificationSubscriber;
        private readonly IObservable<NotifyData> _notifications;
        private readonly Dispatcher _dispatcher;

        internal DispatcherNotificationSubscriber(INotificationSubscriber notificationSubscriber, IObservable<NotifyData> notifications, Dispatcher dispatcher)
        {
            Guard.ThrowIf.Argument.IsNull(notificationSubscriber, nameof(notificationSubscriber));
            Guard.ThrowIf.Argument.IsNull(notifications, nameof(notifications));
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            _notificationSubscriber = notificationSubscriber;
            _notifications = notifications;
            _dispatcher = dispatcher;
        }

        public void Notify(NotifyData notifyData)
        {
            Guard.ThrowIf.Argument.IsNull(notifyData, nameof(notifyData));
            _dispatcher.InvokeAsync(() => _notificationSubscriber.Notify(notifyData));
        }

        public IDisposable Subscribe(IObserver<NotifyData> observer) => _notifications.Subscribe(observer);
    }
}
