/*
 * Async lifetime that shares its parent's Autofac scope instead of owning one. Disposing it
 * releases only what was registered with it and leaves the scope alone.
 */
using Autofac;

namespace Eldeza.Container.Implementation
{
    internal sealed class AsyncLifetimeWithParentScope : AsyncLifetime
    {
        public AsyncLifetimeWithParentScope(
            ILifetimeImplementation parent,
            ILifetimeFactory lifetimeFactory)
            : base(parent, lifetimeFactory)
        {
            // Runs after the base constructor, which accepts a null parent. This type needs a
            // parent because Scope reads Parent.Scope.
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(lifetimeFactory, nameof(lifetimeFactory));
        }

        public override object LifetimeTag
        {
            get
            {
                using (BeginDisposeBlockerScopeOrThrow())
                {
                    // The instance serves as its own tag, so each lifetime of this type has a
                    // distinct tag.
                    return this;
                }
            }
        }

        public override ILifetimeScope Scope
        {
            get
            {
                using (BeginDisposeBlockerScopeOrThrow())
                {
                    return Parent.Scope;
                }
            }
        }
    }
}
