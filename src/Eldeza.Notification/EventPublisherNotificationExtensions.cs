using System;
using Eldeza.EventBroker;

namespace Eldeza.Notification
{
    /// <summary>
    /// Publishing a notification for the user through the event broker, to every topic.
    /// </summary>
    public static class EventPublisherNotificationExtensions
    {
        public static void PublishNotification(this IConcurrentEventPublisher eventPublisher, string message, NotificationLevel level = NotificationLevel.Information)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));

            eventPublisher.Publish(typeof(object), new NotificationEventArgs(message, level, DateTime.Now));
        }
    }
}
