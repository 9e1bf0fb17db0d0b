using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// A message that stays in the log until the user dismisses it or clears the log.
    /// </summary>
    public sealed class OneTimeNotificationMessage : NotificationMessage
    {
        public OneTimeNotificationMessage(string message, NotificationLevel notificationLevel, DateTime time)
            : base(message, notificationLevel, time)
        {
        }
    }
}
