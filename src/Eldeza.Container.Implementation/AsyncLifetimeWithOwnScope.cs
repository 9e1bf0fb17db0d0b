/*
 * Async lifetime that owns an Autofac lifetime scope. Its tag and Scope come from that scope, and
 * disposing the lifetime also disposes the scope.
 */
using System.Threading.Tasks;
using Autofac;

namespace Eldeza.Container.Implementation
{
    internal sealed class AsyncLifetimeWithOwnScope : AsyncLifetime
    {
        private readonly ILifetimeScope _scope;

        /// <summary>
        /// Parent defaults to null, which lets this type serve as a root lifetime.
        /// </summary>
        public AsyncLifetimeWithOwnScope(
            ILifetimeScope lifetimeScope,
            ILifetimeFactory lifetimeFactory,
            ILifetimeImplementation parent = null)
            : base(parent, lifetimeFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetimeFactory, nameof(lifetimeFactory));
            Guard.ThrowIf.Argument.IsNull(lifetimeScope, nameof(lifetimeScope));

            _scope = lifetimeScope;
        }

        public override object LifetimeTag
        {
            get
            {
                using (BeginDisposeBlockerScopeOrThrow())
                {
                    return _scope.Tag;
                }
            }
        }

        public override ILifetimeScope Scope
        {
            get
            {
                using (BeginDisposeBlockerScopeOrThrow())
                {
                    return _scope;
                }
            }
        }

        protected override async ValueTask FreeManagedResourcesAsync()
        {
            // Base disposal runs first, so children, registered disposables and actions are
            // released while the scope they may depend on is still alive. The scope is disposed
            // last.
            await base.FreeManagedResourcesAsync().ConfigureAwait(false);
            await _scope.DisposeAsync().ConfigureAwait(false);
        }
    }
}
