using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// What dismissing a message does.
    /// </summary>
    public sealed class NotificationMessageDismissAction
    {
        public NotificationMessageDismissAction(Action? action)
        {
            Action = action;
        }

        /// <summary>
        /// What the dismiss button does; none leaves the button disabled.
        /// </summary>
        public Action? Action { get; }
    }
}
