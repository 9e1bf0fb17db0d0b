using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// The notification log's messages changed.
    /// </summary>
    public sealed class NotificationLogChangedEventArgs : EventArgs
    {
    }
}
