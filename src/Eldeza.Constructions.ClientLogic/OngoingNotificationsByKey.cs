/*
 * Keeps one ongoing notification per key in step with a desired map from key to content. Update
 * first hides and forgets keys missing from the new map. Then, for each entry, it keeps an
 * identical shown notification or hides the old one and shows a new message stamped with the
 * current local time, with a fix button when a fix request is present. HideAll hides every shown
 * notification and empties the map. State is a plain Dictionary with no locking of its own.
 */
using Eldeza.EventBroker;
using Eldeza.Notification;

namespace Eldeza.Constructions.ClientLogic;

internal readonly record struct OngoingNotificationContent(
    string Text,
    NotificationLevel Level,
    ConstructionFixRequest? FixRequest = null);

internal sealed class OngoingNotificationsByKey<TKey>
{
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <summary>
    /// For each key, the content last shown and the handle used to hide that message.
    /// </summary>
    private readonly Dictionary<TKey, ShownNotification> _shownNotifications = new();

    public OngoingNotificationsByKey(
        IConcurrentNotificationLog notificationLog,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(notificationLog);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _notificationLog = notificationLog;
        _eventPublisher = eventPublisher;
    }

    public void Update(IReadOnlyDictionary<TKey, OngoingNotificationContent> notifications)
    {
        Guard.ThrowIf.Argument.IsNull(notifications);

        HideMissing(notifications);
        ShowNewAndChanged(notifications);
    }

    public void HideAll()
    {
        foreach (var (_, notification) in _shownNotifications)
        {
            notification.Hideable.Dispose();
        }

        _shownNotifications.Clear();
    }

    private void HideMissing(IReadOnlyDictionary<TKey, OngoingNotificationContent> notifications)
    {
        foreach (var (key, notification) in _shownNotifications)
        {
            if (!notifications.ContainsKey(key))
            {
                notification.Hideable.Dispose();
                _shownNotifications.Remove(key);
            }
        }
    }

    private void ShowNewAndChanged(IReadOnlyDictionary<TKey, OngoingNotificationContent> notifications)
    {
        foreach (var (key, notificationContent) in notifications)
        {
            if (_shownNotifications.TryGetValue(key, out var notification))
            {
                // Record struct equality compares Text, Level and FixRequest; unchanged content
                // keeps the existing message and its original timestamp.
                if (notification.Content == notificationContent)
                {
                    continue;
                }

                // Changed content replaces the message instead of editing it, so the new one gets
                // a fresh timestamp.
                notification.Hideable.Dispose();
            }

            // Without a fix request the message carries no resolve action.
            NotificationMessageResolveAction? resolveAction = notificationContent.FixRequest is { } fixRequest
                ? ConstructionFixButtons.Create(fixRequest, _eventPublisher)
                : null;

            var notificationMessage = new OngoingNotificationMessage(
                notificationContent.Text,
                notificationContent.Level,
                DateTime.Now,
                resolveAction);

            var hideable = _notificationLog.ShowOngoingMessage(notificationMessage);

            // The stored content lets the next Update tell unchanged entries from changed ones.
            _shownNotifications[key] = new ShownNotification(notificationContent, hideable);
        }
    }

    private readonly record struct ShownNotification(OngoingNotificationContent Content, IHideable Hideable);
}
