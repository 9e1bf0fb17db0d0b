using System.Collections.Generic;
using Eldeza.Notification.Gui.ViewModel;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Notification.Gui;

/// <summary>
/// The pop-up window that shows the messages newly added to the notification log.
/// </summary>
internal interface INotificationActiveMessageHolder
{
    /// <summary>
    /// Whether the pop-up is shown.
    /// </summary>
    bool IsWindowVisible { get; }

    /// <summary>
    /// Adds messages to the pop-up.
    /// </summary>
    void AddMessages(IReadOnlyList<NotificationMessageViewModel> messages);

    /// <summary>
    /// Removes messages that left the log from the pop-up.
    /// </summary>
    void RemoveMessages(ReadOnlyList<NotificationMessageViewModel> messages);
}
