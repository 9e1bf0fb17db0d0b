using System;
using System.Drawing;

namespace Eldeza.Notification
{
    /// <summary>
    /// An action offered beside a message to resolve what it tells of: the button's title and image, and what it does.
    /// </summary>
    public sealed class NotificationMessageResolveAction
    {
        public NotificationMessageResolveAction(Action? action, string title, Bitmap? image = null)
        {
            Guard.ThrowIf.Argument.IsNull(title, nameof(title));
            Action = action;
            Title = title;
            Image = image;
        }

        /// <summary>
        /// What the button does; none leaves the button disabled.
        /// </summary>
        public Action? Action { get; }

        public string Title { get; }

        public Bitmap? Image { get; }
    }
}
