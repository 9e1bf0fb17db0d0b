using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// The user asks to see the notification log.
    /// </summary>
    public sealed class ShowNotificationLogEventArgs : EventArgs
    {
    }
}
