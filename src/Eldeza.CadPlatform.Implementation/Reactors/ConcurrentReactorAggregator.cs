/*
 * Ties each resolved reactor instance to a shared listener holder for the life of its container
 * lifetime. On resolve the instance is added to the holder, and disposing the lifetime removes it
 * again; subclasses only fix the reactor type and supply the holder.
 */
using Eldeza.Container;
using Prisarix.Common;

namespace Eldeza.CadPlatform.Implementation.Reactors;

internal abstract class ConcurrentReactorAggregator<TReactor>: ResolveReactor<TReactor>
{
    private readonly IConcurrentReactorListenerHolder<TReactor> _reactorHolder;

    protected ConcurrentReactorAggregator(IConcurrentReactorListenerHolder<TReactor> reactorHolder)
    {
        Guard.ThrowIf.Argument.IsNull(reactorHolder);

        _reactorHolder = reactorHolder;
    }

    public override void OnPreparing(IComponentContext context, Type componentType)
    {
    }

    /// <summary>
    /// Resolving an instance the holder already has makes AddListener throw, so no second dispose
    /// action is registered and the exception reaches the caller.
    /// </summary>
    public override void OnResolving(IComponentContext context, ILifetime lifetime, TReactor instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        var added = false;
        try
        {
            _reactorHolder.AddListener(instance);
            added = true;
        }
        finally
        {
            // The removal is registered in finally only when AddListener succeeded, so a lifetime
            // never removes a listener that it did not add.
            if (added)
            {
                lifetime.AddDisposeAction(() => _reactorHolder.RemoveListener(instance));
            }
        }
    }
}
