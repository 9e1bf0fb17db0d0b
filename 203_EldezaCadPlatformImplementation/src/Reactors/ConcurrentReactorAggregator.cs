using Eldeza.Container;
using Prisarix.Common;

namespace Eldeza.CadPlatform.Implementation.Reactors;

/// <summary>
/// Adds each resolved TReactor to a shared listener holder and removes it when the lifetime that
/// resolved it is disposed.
/// </summary>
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

    public override void OnResolving(IComponentContext context, ILifetime lifetime, TReactor instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        try
        {
            _reactorHolder.AddListener(instance);
        }
        finally
        {
            // The removal is registered in finally, so it happens even if AddListener throws. In
            // that case RemoveListener throws on dispose, because the listener was never added.
            lifetime.AddDisposeAction(() => _reactorHolder.RemoveListener(instance));
        }
    }
}
