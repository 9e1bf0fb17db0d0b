namespace Eldeza.EventBroker;

/// <summary>
/// Runs a subscriber's call on the thread its strategy stands for.
/// </summary>
public interface IConcurrentRaiseExecutorStrategy
{
    Task InvokeAsync(Func<Task> func, CancellationToken cancellationToken);

    /// <summary>
    /// Runs the action there and returns when it has run.
    /// </summary>
    void Invoke<TContext>(Action<TContext> func, TContext context, CancellationToken token);
}
