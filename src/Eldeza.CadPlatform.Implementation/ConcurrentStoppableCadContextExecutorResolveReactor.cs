/*
 * Registers the stop call on each lifetime that resolves the stoppable executor. Before that
 * lifetime is disposed, it waits for the running action and skips the queued ones. OnPreparing
 * intentionally does nothing.
 */
namespace Eldeza.CadPlatform.Implementation;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentStoppableCadContextExecutorResolveReactor : ResolveReactor<IConcurrentStoppableCadContextExecutor>
{
    public override void OnPreparing(IComponentContext context, Type componentType)
    {
    }

    public override void OnResolving(IComponentContext context, ILifetime lifetime, IConcurrentStoppableCadContextExecutor instance)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
        lifetime.AddBeforeDisposeAction(instance.WaitForCurrentAndStopPendingActions);
    }
}
