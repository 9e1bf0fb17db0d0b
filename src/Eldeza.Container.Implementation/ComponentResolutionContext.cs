/*
 * Keeps, per thread, the lifetime currently used to resolve components, and lets callers swap it
 * for a while through scopes that put the earlier value back when disposed. Each thread gets its
 * own context the first time it reads CurrentThreadContext. Scopes nest like a stack, so they must
 * be disposed in reverse order of creation for the value to return to what it was. The empty scope
 * leaves the value untouched.
 */
using Prisarix.Scaffolding;

namespace Eldeza.Container.Implementation;

internal sealed class ComponentResolutionContext
{
    public static ComponentResolutionContext CurrentThreadContext => ThreadLocalResolutionContexts.Value!;

    public ILifetimeImplementation ResolvingLifetime
    {
        get
        {
            // Throws while no correction scope is open on this thread, because the field starts
            // null and only scopes set it.
            Guard.ThrowIf.Field.IsNull(_resolvingLifetime, nameof(_resolvingLifetime));
            return _resolvingLifetime;
        }
    }

    public IResolvingLifetimeCorrectionScope BeginCorrectionScope(ILifetimeImplementation lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        return new ResolvingLifetimeCorrectionScope(this, lifetime);
    }

    public IResolvingLifetimeCorrectionScope BeginEmptyCorrectionScope() => EmptyResolvingLifetimeCorrectionScope.Instance;

    private ILifetimeImplementation? _resolvingLifetime;
    /// <summary>
    /// The factory builds a context on each thread's first read, which is why CurrentThreadContext
    /// can use the null-forgiving Value.
    /// </summary>
    private static readonly ThreadLocal<ComponentResolutionContext?> ThreadLocalResolutionContexts = new(() => new ComponentResolutionContext());


    private sealed class EmptyResolvingLifetimeCorrectionScope : IResolvingLifetimeCorrectionScope
    {
        /// <summary>
        /// One shared instance is enough because this scope holds no state.
        /// </summary>
        public static IResolvingLifetimeCorrectionScope Instance { get; } = new EmptyResolvingLifetimeCorrectionScope();

        public void Dispose()
        {
            // Empty, nothing to dispose there.
        }
    }


    private sealed class ResolvingLifetimeCorrectionScope : Disposable, IResolvingLifetimeCorrectionScope
    {
        public ResolvingLifetimeCorrectionScope(ComponentResolutionContext componentResolutionContext,
            ILifetimeImplementation lifetime)
        {
            Guard.ThrowIf.Argument.IsNull(componentResolutionContext);
            Guard.ThrowIf.Argument.IsNull(lifetime);

            _componentResolutionContext = componentResolutionContext;
            // Example: with lifetime A current, opening a scope for B stores A here and makes B
            // current; disposing that scope restores A.
            _previousLifetime = componentResolutionContext._resolvingLifetime;
            componentResolutionContext._resolvingLifetime = lifetime;
        }

        protected override void FreeManagedResources()
        {
            _componentResolutionContext._resolvingLifetime = _previousLifetime;
        }

        private readonly ComponentResolutionContext _componentResolutionContext;
        private readonly ILifetimeImplementation? _previousLifetime;
    }
}
