namespace Eldeza.Notification
{
    /// <summary>
    /// How important a notification shown to the user is.
    /// </summary>
    public enum NotificationLevel
    {
        Information,
        Warning,
        Error
    }
}
