/*
 * Observer that shows every NotifyData it receives through INotificationHelper. Errors passed to
 * it are thrown again, and completion is ignored.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Notification;
using Guard;

namespace Eldeza.Notification.Gui;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NotificationObserver : IObserver<NotifyData>
{
    private readonly INotificationHelper _notificationHelper;

    public NotificationObserver(INotificationHelper notificationHelper)
    {
        ThrowIf.Argument.IsNull(notificationHelper);

        _notificationHelper = notificationHelper;
    }

    public void OnNext(NotifyData notifyData)
    {
        // A null value is rejected before the helper is called.
        ThrowIf.Argument.IsNull(notifyData);

        _notificationHelper.DisplayNotification(notifyData);
    }

    public void OnError(Exception error)
    {
        ThrowIf.Argument.IsNull(error);

        // Throwing the received exception object replaces its stack trace with one starting here.
        throw error;
    }

    public void OnCompleted()
    {
    }
}
