using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// A message of the notification log: its text, level and the time it was raised.
    /// </summary>
    public abstract class NotificationMessage
    {
        protected NotificationMessage(string message, NotificationLevel notificationLevel, DateTime time)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            Message = message;
            NotificationLevel = notificationLevel;
            Time = time;
        }

        public string Message { get; }

        public NotificationLevel NotificationLevel { get; }

        public DateTime Time { get; }
    }
}
