using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// A message for the user's notification log, with its level and the time it was raised.
    /// </summary>
    public sealed class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs(string message, NotificationLevel level, DateTime time)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            Message = message;
            Level = level;
            Time = time;
        }

        public string Message { get; }

        public NotificationLevel Level { get; }

        public DateTime Time { get; }
    }
}
