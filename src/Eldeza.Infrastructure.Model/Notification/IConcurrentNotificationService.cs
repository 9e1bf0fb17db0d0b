namespace Eldeza.Infrastructure.Model.Notification;

/// <summary>
/// Shows a notification to the user from any thread.
/// </summary>
public interface IConcurrentNotificationService
{
    void Notify(string message, string title, Icon icon);
}
