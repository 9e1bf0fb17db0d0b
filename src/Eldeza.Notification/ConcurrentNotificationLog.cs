/*
 * Keeps one-time and ongoing notification messages in two lists guarded by one lock. Every
 * mutation edits a list inside the lock and then publishes a change event after the lock is
 * released. Clearing an empty list or removing an absent message publishes nothing. Readers get
 * array copies, so they never see a list change under them. An ongoing message is removed only by
 * disposing the cookie that `ShowOngoingMessage` returns.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;

namespace Eldeza.Notification
{
    /// <summary>
    /// The application's notification log; every change is published to every topic as
    /// <see cref="NotificationLogChangedEventArgs"/>.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentNotificationLog : IConcurrentNotificationLog
    {
        /// <summary>
        /// Guards both lists. Every read and write of either list takes this lock.
        /// </summary>
        private readonly object _syncRoot = new();
        private readonly List<OneTimeNotificationMessage> _oneTimeMessages = new();
        private readonly List<OngoingNotificationMessage> _ongoingMessages = new();
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentNotificationLog(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        public IReadOnlyList<OneTimeNotificationMessage> OneTimeMessages
        {
            get
            {
                lock (_syncRoot)
                {
                    // Copied under the lock, so callers can iterate the result while other threads
                    // add or remove messages.
                    return _oneTimeMessages.ToArray();
                }
            }
        }

        public IReadOnlyList<OngoingNotificationMessage> OngoingMessages
        {
            get
            {
                lock (_syncRoot)
                {
                    return _ongoingMessages.ToArray();
                }
            }
        }

        public void ShowOneTimeMessage(OneTimeNotificationMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));

            lock (_syncRoot)
            {
                // The same message can be added twice, and each `DismissOneTimeMessage` call then
                // removes only one occurrence.
                _oneTimeMessages.Add(message);
            }

            // Publishing happens outside the lock, so subscriber code never runs while _syncRoot
            // is held.
            PublishChanged();
        }

        public IHideable ShowOngoingMessage(OngoingNotificationMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));

            lock (_syncRoot)
            {
                _ongoingMessages.Add(message);
            }

            PublishChanged();
            // Disposing the returned cookie is the only way to remove this message from the log.
            return new HideCookie(this, message);
        }

        public void ClearOneTimeMessages()
        {
            lock (_syncRoot)
            {
                // An already empty log returns without publishing, so subscribers see no event for
                // a no-op clear.
                if (_oneTimeMessages.Count == 0)
                {
                    return;
                }

                _oneTimeMessages.Clear();
            }

            PublishChanged();
        }

        public void DismissOneTimeMessage(OneTimeNotificationMessage message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));

            bool removed;
            lock (_syncRoot)
            {
                // `Remove` matches the message by `Equals` and returns false when it is absent; in
                // that case no event is published.
                removed = _oneTimeMessages.Remove(message);
            }

            if (removed)
            {
                PublishChanged();
            }
        }

        private void Hide(OngoingNotificationMessage message)
        {
            bool removed;
            lock (_syncRoot)
            {
                removed = _ongoingMessages.Remove(message);
            }

            if (removed)
            {
                PublishChanged();
            }
        }

        /// <summary>
        /// The event args are built with no arguments, so subscribers learn what changed by reading
        /// the snapshot properties again.
        /// </summary>
        private void PublishChanged() => _eventPublisher.Publish(typeof(object), new NotificationLogChangedEventArgs());

        /// <summary>
        /// Hides its ongoing message when disposed; a second dispose finds it gone.
        /// </summary>
        private sealed class HideCookie : IHideable
        {
            private readonly ConcurrentNotificationLog _log;
            private readonly OngoingNotificationMessage _message;

            public HideCookie(ConcurrentNotificationLog log, OngoingNotificationMessage message)
            {
                _log = log;
                _message = message;
            }

            /// <summary>
            /// If the same message was shown twice, each cookie removes one occurrence.
            /// </summary>
            public void Dispose() => _log.Hide(_message);
        }
    }
}
