/*
 * Runs delegates on the thread pool. InvokeAsync hands an async function to Task.Run. Invoke
 * queues a synchronous callback, blocks the caller until it finishes and rethrows any exception on
 * the calling thread. Completion is signalled through a ManualResetEventSlim borrowed from a
 * lazily built object pool, which resets it on return so the next borrower starts unsignalled.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.EventBroker.Strategies.Implementation;

[RaiseExecutorStrategy(typeof(IAnyThreadExecutorStrategy))]
internal sealed class ConcurrentAnyThreadExecutorStrategy : IConcurrentRaiseExecutorStrategy
{
  public Task InvokeAsync(Func<Task> func, CancellationToken cancellationToken)
  {
    Guard.ThrowIf.Argument.IsNull(func);

    return Task.Run(func, cancellationToken);
  }

  public void Invoke<TContext>(Action<TContext> func, TContext context, CancellationToken token)
  {
    Guard.ThrowIf.Argument.IsNull(func);

    var resetEvent = Pool.Instance.Get();
    try
    {
      // StrongBox gives the static callback a shared slot, reached through the state tuple, for
      // writing the captured exception back to the waiting caller.
      var error = new StrongBox<ExceptionDispatchInfo>();
      ThreadPool.QueueUserWorkItem(
        static state =>
        {
          var (func, context, resetEvent, token, error) = state;
          try
          {
            // With a token that is already cancelled, func is skipped and Invoke returns normally
            // without throwing.
            if (!token.IsCancellationRequested)
              func(context);
          }
          catch (Exception ex)
          {
            error.Value = ExceptionDispatchInfo.Capture(ex);
          }
          finally
          {
            // Setting the event in finally releases the waiting caller even when func throws.
            resetEvent.Set();
          }
        }, (func, context, resetEvent, token, error), preferLocal: false);

      // If func throws, its exception is rethrown here on the calling thread.
      resetEvent.Wait();
      // ExceptionDispatchInfo rethrows the original exception with its original stack trace.
      error.Value?.Throw();
    }
    finally
    {
      Pool.Instance.Return(resetEvent);
    }
  }

  private static class Pool
  {
    private static readonly Lazy<ObjectPool<ManualResetEventSlim>> Lazy = new(() =>
    {
      var provider = new DefaultObjectPoolProvider();
      return provider.Create(new PooledObjectPolicy());
    });

    public static ObjectPool<ManualResetEventSlim> Instance => Lazy.Value;

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<ManualResetEventSlim>
    {
      public ManualResetEventSlim Create() => new();

      public bool Return(ManualResetEventSlim resetEvent)
      {
        Guard.ThrowIf.Argument.IsNull(resetEvent);

        // Resetting before reuse and returning true means the pool keeps every event handed back.
        resetEvent.Reset();
        return true;
      }
    }
  }
}
