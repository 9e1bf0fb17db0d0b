using System;
using System.Collections.Generic;

namespace Eldeza.Notification
{
    /// <summary>
    /// The messages shown to the user in the notification log; each change is published as
    /// <see cref="NotificationLogChangedEventArgs"/>.
    /// </summary>
    public interface IConcurrentNotificationLog
    {
        IReadOnlyList<OneTimeNotificationMessage> OneTimeMessages { get; }

        IReadOnlyList<OngoingNotificationMessage> OngoingMessages { get; }

        /// <summary>
        /// Adds a one-time message.
        /// </summary>
        void ShowOneTimeMessage(OneTimeNotificationMessage message);

        /// <summary>
        /// Adds an ongoing message; disposing the returned cookie hides it again.
        /// </summary>
        IHideable ShowOngoingMessage(OngoingNotificationMessage message);

        /// <summary>
        /// Removes every one-time message.
        /// </summary>
        void ClearOneTimeMessages();

        /// <summary>
        /// Removes the one-time message.
        /// </summary>
        void DismissOneTimeMessage(OneTimeNotificationMessage message);
    }
}
