/*
 * Disposable handle returned by NotificationSubscriber.Subscribe; it holds the subscriber's
 * unsubscribe callback and the observer it registered.
 */
using System;
using Eldeza.Infrastructure.Model.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.Infrastructure.Implementation.Notification
{
    /// <summary>
    ///     Реализация отмены подппски о нотификации.
    /// </summary>
    internal sealed class Unsubscriber : Disposable
    {
        internal Unsubscriber(Action<IObserver<NotifyData>> unsubscribeAction, IObserver<NotifyData> observer)
        {
            Guard.ThrowIf.Argument.IsNull(unsubscribeAction, nameof(unsubscribeAction));
            Guard.ThrowIf.Argument.IsNull(observer, nameof(observer));
            _unsubscribeAction = unsubscribeAction;
            _observer = observer;
        }


        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            // Disposal runs the callback with the stored observer, which removes it from the
            // subscriber's set, or does nothing once that subscriber is disposed.
            _unsubscribeAction(_observer);
        }


        private readonly Action<IObserver<NotifyData>> _unsubscribeAction;
        private readonly IObserver<NotifyData> _observer;
    }
}
