namespace Eldeza.Infrastructure.Model.Notification;

/// <summary>
/// The icon a notification is shown with.
/// </summary>
public enum Icon
{
    None,
    Information,
    Warning,
    Error
}
