namespace Eldeza.Notification
{
    /// <summary>
    /// How long a message stays in the notification log.
    /// </summary>
    public enum NotificationMessageKind
    {
        /// <summary>
        /// Stays until the user dismisses it or clears the log.
        /// </summary>
        OneTime,

        /// <summary>
        /// Stays while the condition it tells of lasts.
        /// </summary>
        Ongoing
    }
}
