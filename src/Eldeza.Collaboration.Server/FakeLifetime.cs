/*
 * Stands in for a nested lifetime that offers no real scope. Every method that creates a child
 * lifetime or registers a dispose callback throws NotSupportedException. Only disposal works, and
 * all it does is set IsDisposing. Callers can see that the lifetime is ending, but no actions or
 * child scopes are ever run or released.
 */
using System;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Server
{
    /// <summary>
    ///     Иммитация жизненного цикла
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class FakeLifetime : INestedLifetime, IAsyncNestedLifetime
    {
        #region Methods

        /// <summary>
        /// Child lifetimes cannot be created here: this overload and every CreateLifetime and
        /// CreateAsyncLifetime overload below throw, with or without extra registrations or a
        /// lifetime tag.
        /// </summary>
        public INestedLifetime CreateLifetime()
        {
            throw new NotSupportedException();
        }

        public INestedLifetime CreateLifetime(ConstantList<IRegistration> additionalRegistrations)
        {
            throw new NotSupportedException();
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
        {
            throw new NotSupportedException();
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations)
            where TLifetimeTag : INamedLifetimeTag
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Dispose callbacks are refused rather than stored, because disposal here never runs
        /// anything. The Func&lt;Task&gt; and Func&lt;ValueTask&gt; overloads behave the same way.
        /// </summary>
        public void AddBeforeDisposeAction(Action action)
        {
            throw new NotSupportedException();
        }

        public void AddDisposeAction(Action action)
        {
            throw new NotSupportedException();
        }

        public IAsyncNestedLifetime CreateAsyncLifetime()
        {
            throw new NotSupportedException();
        }

        public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(ConstantList<IRegistration> additionalRegistrations)
        {
            throw new NotSupportedException();
        }

        public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
        {
            throw new NotSupportedException();
        }

        public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(
            ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag
        {
            throw new NotSupportedException();
        }

        public void AddBeforeDisposeAction(Func<Task> func)
        {
            throw new NotSupportedException();
        }

        public void AddBeforeDisposeAction(Func<ValueTask> func)
        {
            throw new NotSupportedException();
        }

        public void AddDisposeAction(Func<Task> func)
        {
            throw new NotSupportedException();
        }

        public void AddDisposeAction(Func<ValueTask> func)
        {
            throw new NotSupportedException();
        }

        #endregion
        #region Implementation of IDisposable

        public void Dispose()
        {
            // Only the flag changes, so calling this more than once is harmless.
            IsDisposing = true;
        }

        #endregion Implementation of IDisposable
        #region Implementation of IAsyncDisposable

        public ValueTask DisposeAsync()
        {
            // Does the same as Dispose and returns an already completed task, so awaiting it never
            // yields.
            IsDisposing = true;
            return ValueTask.CompletedTask;
        }

        #endregion Implementation of IAsyncDisposable

        #region ILifetime members

        /// <summary>
        /// Starts false and becomes true after the first Dispose or DisposeAsync; it is never
        /// reset.
        /// </summary>
        public bool IsDisposing { get; private set; }

        #endregion ILifetime members
    }
}
