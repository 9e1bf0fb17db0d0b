/*
 * Base class for async nested lifetimes. It creates child lifetimes through the injected factory
 * and records them in a private AsyncLifetimeDisposer, along with any disposables and actions
 * registered with it, then releases all of them when it is disposed. Every public method that
 * creates or registers something runs inside the base class's dispose-blocker scope before
 * touching the disposer. Each created child gets a dispose action that removes it from this
 * parent's disposer, so a child disposed early is dropped from the parent. The IsDisposing flag,
 * guarded by _isDisposingLock, stops that removal once the parent has started its own disposal.
 */
using Autofac;
using System;
using System.Threading.Tasks;

namespace Eldeza.Container.Implementation
{
    internal abstract class AsyncLifetime : Prisarix.Scaffolding.ConcurrentDisposableAsync,
                                            IAsyncNestedLifetime,
                                            ILifetimeImplementation
    {
        /// <summary>
        /// Holds everything this lifetime must release: children, registered disposables,
        /// before-dispose actions and dispose actions. It is disposed as a whole in
        /// FreeManagedResourcesAsync.
        /// </summary>
        private readonly AsyncLifetimeDisposer _disposer = new AsyncLifetimeDisposer();
        private readonly ILifetimeFactory _lifetimeFactory;
        /// <summary>
        /// Serialises setting IsDisposing with the child-removal callbacks, so a callback either
        /// removes its child before disposal starts or sees IsDisposing and does nothing.
        /// </summary>
        private readonly object _isDisposingLock = new object();

        protected AsyncLifetime(ILifetimeImplementation parent, ILifetimeFactory lifetimeFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetimeFactory, nameof(lifetimeFactory));
            // Only async lifetimes or null (a root) may be a parent. For example, passing a
            // synchronous lifetime that does not implement IAsyncLifetime fails here.
            Guard.ThrowIf.Precondition.Failed(parent is IAsyncLifetime || parent == null, $"Sync lifetimes shouldn't be used as parent for async");

            Parent = parent;
            _lifetimeFactory = lifetimeFactory;
        }

        public bool IsDisposing { get; private set; }
        public ILifetimeImplementation Parent { get; }

        public INestedLifetime CreateLifetime()
        {
            // The using declaration keeps the blocker scope open until the method returns. In the
            // async overloads this includes the time spent awaiting the factory.
            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = _lifetimeFactory.Create(this);
            // Registration happens only after creation succeeds, so a factory that throws leaves
            // nothing registered with this lifetime.
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
        {
            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = _lifetimeFactory.Create<TLifetimeTag>(this);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public INestedLifetime CreateLifetime(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IRegistration> additionalRegistrations)
        {
            // A default-constructed ConstantList is rejected before any scope is opened or child
            // is created.
            Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid, nameof(additionalRegistrations));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = _lifetimeFactory.Create(this, additionalRegistrations);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid, nameof(additionalRegistrations));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = _lifetimeFactory.Create<TLifetimeTag>(this, additionalRegistrations);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public IAsyncNestedLifetime CreateAsyncLifetime()
        {
            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = _lifetimeFactory.CreateAsync(this);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public async ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
        {
            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = await _lifetimeFactory.CreateAsync<TLifetimeTag>(this).ConfigureAwait(false);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public async ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IRegistration> additionalRegistrations)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid, nameof(additionalRegistrations));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = await _lifetimeFactory.CreateAsync(this, additionalRegistrations).ConfigureAwait(false);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public async ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid, nameof(additionalRegistrations));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            var createdLifetime = await _lifetimeFactory.CreateAsync<TLifetimeTag>(this, additionalRegistrations).ConfigureAwait(false);
            AddChildLifetimeForDispose(createdLifetime);
            return createdLifetime;
        }

        public abstract object LifetimeTag { get; }

        public abstract ILifetimeScope Scope { get; }

        /// <summary>
        /// Registers a candidate to be released with this lifetime. It throws on null, and returns
        /// false without registering anything when the candidate implements neither
        /// IAsyncDisposable nor IDisposable.
        /// </summary>
        public bool TryAddForDispose(object candidate)
        {
            Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using var scope = BeginDisposeBlockerScopeOrThrow();

            // Checked first, so an object implementing both interfaces is registered once, as
            // async-disposable.
            if (candidate is IAsyncDisposable asyncDisposable)
            {
                _disposer.AddForDispose(asyncDisposable);
                return true;
            }

            if (candidate is IDisposable disposable)
            {
                _disposer.AddForDispose(disposable);
                return true;
            }

            return false;
        }

        public void AddBeforeDisposeAction(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            _disposer.AddBeforeDisposeAction(action);
        }

        public void AddBeforeDisposeAction(Func<Task> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            // Wrapped in a lambda so the Task-returning action is called only when the
            // before-dispose actions run, not at registration time.
            _disposer.AddBeforeDisposeAction(() => new ValueTask(action()));
        }

        public void AddBeforeDisposeAction(Func<ValueTask> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            _disposer.AddBeforeDisposeAction(action);
        }

        public void AddDisposeAction(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            _disposer.AddDisposeAction(action);
        }

        public void AddDisposeAction(Func<ValueTask> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            _disposer.AddDisposeAction(action);
        }

        public void AddDisposeAction(Func<Task> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using var scope = BeginDisposeBlockerScopeOrThrow();
            // Same deferral as for before-dispose actions: action is invoked only when the
            // disposer reaches this entry.
            _disposer.AddDisposeAction(() => new ValueTask(action()));
        }

        protected override async ValueTask FreeManagedResourcesAsync()
        {
            // Set before the disposer is disposed. Children disposed by it then find IsDisposing
            // true in their callback and skip removing themselves from a disposer that is already
            // being disposed.
            lock (_isDisposingLock)
                IsDisposing = true;

            await _disposer.DisposeAsync().ConfigureAwait(false);
        }

        private void AddChildLifetimeForDispose(INestedLifetime childLifetime)
        {
            // The child's own dispose action unregisters it from this parent, so the parent stops
            // holding children that were disposed on their own.
            childLifetime.AddDisposeAction(() => ChildLifetimeDisposedCallback(this, childLifetime));
            // Added after the callback is attached, so the parent's disposer also disposes the
            // child if it is still registered when the parent goes.
            _disposer.AddForDispose(childLifetime);
        }

        private void AddChildLifetimeForDispose(IAsyncNestedLifetime childLifetime)
        {
            childLifetime.AddDisposeAction(() => ChildLifetimeDisposedCallback(this, childLifetime));
            _disposer.AddForDispose(childLifetime);
        }

        /// <summary>
        /// Runs when a child is disposed. Under the lock it either sees the parent disposing and
        /// returns, or removes the child, so removal cannot interleave with the start of the
        /// parent's disposal.
        /// </summary>
        private static void ChildLifetimeDisposedCallback(AsyncLifetime parentLifetime, IAsyncNestedLifetime childLifetime)
        {
            lock (parentLifetime._isDisposingLock)
            {
                if (parentLifetime.IsDisposing)
                    return;

                parentLifetime._disposer.RemoveFromDispose(childLifetime);
            }
        }
        /// <summary>
        /// Same as the async overload above, for a synchronous nested child.
        /// </summary>
        private static void ChildLifetimeDisposedCallback(AsyncLifetime parentLifetime, INestedLifetime childLifetime)
        {
            lock (parentLifetime._isDisposingLock)
            {
                if (parentLifetime.IsDisposing)
                    return;

                parentLifetime._disposer.RemoveFromDispose(childLifetime);
            }
        }
    }
}
