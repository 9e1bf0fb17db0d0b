/*
 * Wraps an awaiter from a configured Task or ValueTask behind delegates, so the CadTask builder
 * can await it and also read a CancellationTokenSource tied to that step. Each member just calls
 * the delegate it was given. The struct is its own awaiter, so an await calls these members
 * directly. The generic form does the same for awaiters that produce a value. Through
 * ICancellationTokenSourceProvider, the builder picks up the token source and passes it to its
 * thread blocker while it waits.
 */
using JetBrains.Annotations;
using System.Runtime.CompilerServices;

namespace Eldeza.CadPlatform.Tasks;

public readonly struct CadTaskAwaitable : ICriticalNotifyCompletion, ICancellationTokenSourceProvider
{
    private readonly Action<Action> _onCompletedAction;

    private readonly Action<Action> _unsafeOnCompletedAction;

    private readonly Func<bool> _checkCompleteStatusAction;

    private readonly Action _getResultAction;

    /// <summary>
    /// All four delegates are required. The token source may be null; the builder then blocks
    /// without one.
    /// </summary>
    public CadTaskAwaitable(Action<Action> onCompletedAction, Action<Action> unsafeOnCompletedAction, Func<bool> checkCompleteStatusAction,
        Action getResultAction, [CanBeNull] CancellationTokenSource tokenSource)
    {
        Guard.ThrowIf.Argument.IsNull(onCompletedAction);
        Guard.ThrowIf.Argument.IsNull(unsafeOnCompletedAction);
        Guard.ThrowIf.Argument.IsNull(checkCompleteStatusAction);
        Guard.ThrowIf.Argument.IsNull(getResultAction);

        _onCompletedAction = onCompletedAction;
        _unsafeOnCompletedAction = unsafeOnCompletedAction;
        _checkCompleteStatusAction = checkCompleteStatusAction;
        _getResultAction = getResultAction;

        CancellationTokenSource = tokenSource;
    }

    public void OnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _onCompletedAction(continuation);
    }

    /// <summary>
    /// Reached through the builder's AwaitUnsafeOnCompleted, because the compiler takes that path
    /// for awaiters that implement ICriticalNotifyCompletion.
    /// </summary>
    public void UnsafeOnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _unsafeOnCompletedAction(continuation);
    }

    public CadTaskAwaitable GetAwaiter() => this;

    /// <summary>
    /// Evaluated on every read, so it reports the wrapped awaiter's current state rather than a
    /// stored value.
    /// </summary>
    public bool IsCompleted => _checkCompleteStatusAction();

    /// <summary>
    /// Anything the wrapped awaiter throws, such as the task's exception or a cancellation, passes
    /// straight through to the awaiting code.
    /// </summary>
    public void GetResult() => _getResultAction();

    public CancellationTokenSource? CancellationTokenSource { get; }
}

public readonly struct CadTaskAwaitable<T> : ICriticalNotifyCompletion, ICancellationTokenSourceProvider
{
    private readonly Action<Action> _onCompletedAction;

    private readonly Action<Action> _unsafeOnCompletedAction;

    private readonly Func<bool> _checkCompleteStatusAction;

    private readonly Func<T> _getResultAction;

    public CadTaskAwaitable(Action<Action> onCompletedAction, Action<Action> unsafeOnCompletedAction, Func<bool> checkCompleteStatusAction,
        Func<T> getResultAction, [CanBeNull] CancellationTokenSource tokenSource)
    {
        Guard.ThrowIf.Argument.IsNull(onCompletedAction);
        Guard.ThrowIf.Argument.IsNull(unsafeOnCompletedAction);
        Guard.ThrowIf.Argument.IsNull(checkCompleteStatusAction);
        Guard.ThrowIf.Argument.IsNull(getResultAction);

        // Same contract as the non-generic constructor; only the result delegate differs, here
        // returning T.
        _getResultAction = getResultAction;
        _checkCompleteStatusAction = checkCompleteStatusAction;
        _unsafeOnCompletedAction = unsafeOnCompletedAction;
        _onCompletedAction = onCompletedAction;
        CancellationTokenSource = tokenSource;
    }

    public void OnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _onCompletedAction(continuation);
    }

    public void UnsafeOnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _unsafeOnCompletedAction(continuation);
    }

    public CadTaskAwaitable<T> GetAwaiter() => this;

    public bool IsCompleted => _checkCompleteStatusAction();

    /// <summary>
    /// The value comes from the wrapped awaiter, and so does any exception.
    /// </summary>
    public T GetResult() => _getResultAction();

    public CancellationTokenSource? CancellationTokenSource { get; }
}
