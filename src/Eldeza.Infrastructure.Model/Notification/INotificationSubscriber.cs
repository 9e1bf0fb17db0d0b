namespace Eldeza.Infrastructure.Model.Notification;

/// <summary>
/// Hands notifications to the observers of notifications.
/// </summary>
public interface INotificationSubscriber
{
    void Notify(NotifyData notifyData);
}
