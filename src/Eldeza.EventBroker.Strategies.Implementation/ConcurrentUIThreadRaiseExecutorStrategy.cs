/*
 * Runs broker subscriber calls on the UI thread by handing them to the UI dispatcher manager, and
 * skips them when cancellation was already requested.
 */
using Eldeza.Core;

namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// Calls subscribers on the UI (CAD main) thread through the UI dispatcher manager.
/// </summary>
[RaiseExecutorStrategy(typeof(IUIThreadRaiseExecutorStrategy))]
internal sealed class ConcurrentUIThreadRaiseExecutorStrategy : IConcurrentRaiseExecutorStrategy
{
  private readonly IConcurrentUIDispatcherManager _dispatcherManager;

  public ConcurrentUIThreadRaiseExecutorStrategy(IConcurrentUIDispatcherManager dispatcherManager)
  {
    Guard.ThrowIf.Argument.IsNull(dispatcherManager);
    _dispatcherManager = dispatcherManager;
  }

  public Task InvokeAsync(Func<Task> func, CancellationToken cancellationToken)
  {
    Guard.ThrowIf.Argument.IsNull(func);

    // Cancellation is checked only before dispatch; a cancelled token gives a cancelled task
    // without touching the dispatcher.
    return cancellationToken.IsCancellationRequested
      ? Task.FromCanceled(cancellationToken)
      : _dispatcherManager.InvokeAsync(func);
  }

  public void Invoke<TContext>(Action<TContext> func, TContext context, CancellationToken token)
  {
    Guard.ThrowIf.Argument.IsNull(func);

    if (!token.IsCancellationRequested)
    {
      // The closure captures context so the dispatcher gets a plain parameterless action; a
      // cancelled token drops the call silently.
      _dispatcherManager.Invoke(() => func(context));
    }
  }
}
