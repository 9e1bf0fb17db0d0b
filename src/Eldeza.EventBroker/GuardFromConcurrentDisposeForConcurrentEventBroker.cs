/*
 * Wraps the broker so that its calls and its disposal are coordinated through a dispose-blocker
 * scope manager. Each forwarding method holds a scope from the manager while it calls the inner
 * object. Dispose first marks the manager disposed, then waits for open scopes to complete, and
 * only then disposes the inner object. The manager is created per wrapper and is the only shared
 * state. As in the logging wrapper, one object is cast to the three interfaces that the methods
 * forward to.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;

namespace Eldeza.EventBroker;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed partial class GuardFromConcurrentDisposeForConcurrentEventBroker : IDisposable,
    IConcurrentEventBroker, IConcurrentEventPublisher
{
    private readonly IConcurrentEventBroker __item0;
    private readonly IConcurrentEventPublisher __item1;
    private readonly IDisposable __item2;

    /// <summary>
    /// Each cast throws InvalidCastException if __value lacks the target interface, so construction
    /// fails before any scope is opened.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentEventBroker(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        this.__item0 = (IConcurrentEventBroker) __value;
        this.__item1 = (IConcurrentEventPublisher) __value;
        this.__item2 = (IDisposable) __value;
    }

    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
}

internal sealed partial class GuardFromConcurrentDisposeForConcurrentEventBroker
{
    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        // A using declaration keeps the scope open until the method exits, including when the
        // inner call throws, so the scope spans the whole inner call.
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return this.__item0.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
    }

    public Task
        RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        // For the async removal, the scope closes when the Task is returned, not when it
        // completes. Work that continues inside the task is not covered by the scope.
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return this.__item0.RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            subscriberHandle);
    }
}

internal sealed partial class GuardFromConcurrentDisposeForConcurrentEventBroker
{
    public void Publish(Type targetType, EventArgs args)
    {
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        this.__item1.Publish(targetType, args);
    }
}

internal sealed partial class GuardFromConcurrentDisposeForConcurrentEventBroker
{
    public void
        Publish(Type targetType,
            IReadOnlyList<EventArgs> argsList)
    {
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        this.__item1.Publish(targetType, argsList);
    }
}

internal sealed partial class GuardFromConcurrentDisposeForConcurrentEventBroker
{
    public void Dispose()
    {
        // Only a call for which TryMarkDisposed returns true continues; any other call returns at
        // once without waiting or disposing the inner object.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait on open scopes comes before the inner Dispose. Swapping these two lines would
        // let the inner disposal overlap forwarded calls that are still running.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        this.__item2.Dispose();
    }
}
