namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.Scaffolding;
    using System;
    using System.Threading;

    /// <summary>
    /// Координатор потокобезопасных сессий изменений в дереве проекта.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectTreeChangeSessionCoordinator : IConcurrentProjectTreeChangeSessionStarter, IConcurrentProjectTreeChangeSessionNotifier
    {
        /// <summary>
        /// Количество активных сессий изменений.
        /// </summary>
        private int _activeSessionCount;

        /// <summary>
        /// Событие, вызываемое при старте сессии изменений в дереве проекта.
        /// </summary>
        public event EventHandler? ChangeSessionBegan;

        /// <summary>
        /// Событие, вызываемое при завершении сессии изменений в дереве проекта.
        /// </summary>
        public event EventHandler? ChangeSessionEnded;

        /// <inheritdoc />
        public IDisposable BeginChangeSession()
        {
            // Sessions may nest and overlap across threads; only the transition from zero to one
            // active session raises ChangeSessionBegan, so two overlapping sessions produce one
            // Began/End pair.
            if (Interlocked.Increment(ref _activeSessionCount) is 1)
            {
                ChangeSessionBegan?.Invoke(this, EventArgs.Empty);
            }

            // The caller must dispose the returned cookie exactly once per begun session,
            // otherwise the counter never returns to zero and ChangeSessionEnded is never raised.
            return new ProjectTreeChangeSessionCookie(this);
        }

        /// <summary>
        /// Завершает сессию изменений.
        /// </summary>
        private void EndChangeSession()
        {
            // Only the last ending session, taking the counter from one to zero, raises
            // ChangeSessionEnded.
            if (Interlocked.Decrement(ref _activeSessionCount) is 0)
            {
                ChangeSessionEnded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Закладка сессии изменений в дереве проекта.
        /// </summary>
        private sealed class ProjectTreeChangeSessionCookie : Disposable
        {
            /// <summary>
            /// Координатор потокобезопасных сессий изменений в дереве проекта.
            /// </summary>
            private readonly ConcurrentProjectTreeChangeSessionCoordinator _changeSessionCoordinator;

            /// <summary>
            /// Инициализирует новый экземпляр класса <see cref="ProjectTreeChangeSessionCookie"/>.
            /// </summary>
            /// <param name="changeSessionCoordinator">Координатор потокобезопасных сессий изменений в дереве проекта.</param>
            /// <exception cref="ArgumentNullException">
            /// <paramref name="changeSessionCoordinator"/> равен <see langword="null"/>.
            /// </exception>
            internal ProjectTreeChangeSessionCookie(ConcurrentProjectTreeChangeSessionCoordinator changeSessionCoordinator)
            {
                Guard.ThrowIf.Argument.IsNull(changeSessionCoordinator);

                _changeSessionCoordinator = changeSessionCoordinator;
            }

            /// <summary>
            /// Освобождает управляемые ресурсы, используемые объектом.
            /// </summary>
            protected override void FreeManagedResources()
            {
                // Disposing the cookie ends its session, which keeps every BeginChangeSession
                // paired with one decrement.
                _changeSessionCoordinator.EndChangeSession();
            }
        }
    }
}
