using Eldeza.Infrastructure.Model.Notification;

namespace Eldeza.Notification.Gui;

/// <summary>
/// Shows a notification in the system tray.
/// </summary>
internal interface INotificationHelper
{
    void DisplayNotification(NotifyData notifyData);
}
