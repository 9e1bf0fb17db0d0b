using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// Tells the user what the IFC mapping profile tree's building skipped or could not read: each
    /// message goes to the project's notifications as a warning, as it comes.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfileEditingErrorsNotificator : IConcurrentIfcMappingProfileEditingErrorsCollector
    {
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentIfcMappingProfileEditingErrorsNotificator(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        public void AddErrorMessage(string message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            _eventPublisher.PublishNotification(message, NotificationLevel.Warning);
        }
    }
}
