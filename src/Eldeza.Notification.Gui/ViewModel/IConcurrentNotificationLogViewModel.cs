using System.Collections.Generic;
using Eldeza.Windows.Input;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary>
/// The notification log's view model: the messages of the levels shown, the level filters and the clear command.
/// </summary>
public interface IConcurrentNotificationLogViewModel
{
    /// <summary>
    /// Removes the one-time messages from the log.
    /// </summary>
    ICommandInvalidatable ClearCommand { get; }

    /// <summary>
    /// The messages whose level is shown, ongoing ones first, then the newest first.
    /// </summary>
    IReadOnlyList<NotificationMessageViewModel> FilteredMessages { get; }

    /// <summary>
    /// One filter per level, with its messages' count.
    /// </summary>
    IReadOnlyList<NotificationLevelFilterViewModel> LevelFilters { get; }
}
