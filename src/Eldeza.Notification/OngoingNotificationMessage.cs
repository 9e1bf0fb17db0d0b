using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// A message that stays in the log while the condition it tells of lasts, with what the user can do about it.
    /// </summary>
    public sealed class OngoingNotificationMessage : NotificationMessage
    {
        public OngoingNotificationMessage(string message, NotificationLevel notificationLevel, DateTime time,
            NotificationMessageResolveAction? resolveAction = null, NotificationMessageDismissAction? dismissAction = null)
            : base(message, notificationLevel, time)
        {
            ResolveAction = resolveAction;
            DismissAction = dismissAction;
        }

        /// <summary>
        /// What resolves the condition; none when the user can't.
        /// </summary>
        public NotificationMessageResolveAction? ResolveAction { get; }

        /// <summary>
        /// What dismisses the message; none when it can't be dismissed.
        /// </summary>
        public NotificationMessageDismissAction? DismissAction { get; }
    }
}
