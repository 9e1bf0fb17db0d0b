/*
 * Keeps a set of observers and pushes each NotifyData to all of them. Subscribe adds an observer
 * and returns an Unsubscriber that calls back into Unsubscribe. Notify delivers to a snapshot of
 * the set, and disposal sends OnCompleted to each observer still registered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.Infrastructure.Implementation.Notification
{
    /// <summary>
    ///     Реализация подписки уы уведомления о нотификации.
    /// </summary>
    [InstancePerRequestAttribute(typeof(IApplicationLifetimeTag))]
    [SuppressMessage("Reliability", "CA2000: Dispose objects before losing scope", Justification = "<Ожидание>")]
    public sealed class NotificationSubscriber : Disposable, INotificationSubscriber, IObservable<NotifyData>
    {
        /// <inheritdoc />
        public IDisposable Subscribe(IObserver<NotifyData> observer)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(observer, nameof(observer));
            // HashSet.Add returns false for an observer already present, so subscribing the same
            // instance twice throws instead of delivering to it twice.
            if (!_observers.Add(observer))
            {
                throw new ArgumentException("Object already in collection", nameof(observer));
            }

            return new Unsubscriber(Unsubscribe, observer);
        }


        private void Unsubscribe(IObserver<NotifyData> observer)
        {
            // Once this subscriber is disposed, disposing a leftover Unsubscriber does nothing.
            if (IsDisposed)
            {
                return;
            }
            if (!_observers.Remove(observer))
            {
                throw new ArgumentException("No such element in collection", nameof(observer));
            }
        }


        /// <inheritdoc />
        public void Notify(NotifyData notifyData)
        {
            Guard.ThrowIf.Argument.IsNull(notifyData, nameof(notifyData));
            ThrowIfDisposed();
            // Iterates a copy, so an observer may unsubscribe itself or others inside OnNext
            // without breaking the loop.
            foreach (IObserver<NotifyData> observer in new List<IObserver<NotifyData>>(_observers))
            {
                try
                {
                    observer.OnNext(notifyData);
                }
                catch (Exception exception)
                {
                    // An exception from OnNext is handed to that observer's OnError, and delivery
                    // continues with the next observer. An exception thrown by OnError itself is
                    // not caught here.
                    observer.OnError(exception);
                }
            }
        }


        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            foreach (IObserver<NotifyData> observer in _observers)
            {
                observer.OnCompleted();
            }
        }


        private readonly HashSet<IObserver<NotifyData>> _observers = new HashSet<IObserver<NotifyData>>();
    }
}
