/*
 * Runs an async method synchronously on the calling thread. Start steps the state machine, and
 * whenever the method stops at an await, it blocks the thread until that await's completion
 * callback fires; it then steps again until SetResult or SetException ends the method. The
 * callbacks never resume the state machine themselves: they only mark the step done, clear the
 * step's token source and interrupt the current blocker. The non-generic builder forwards every
 * call to a generic one over CadTaskNoResult. Fields shared with callback threads are volatile,
 * while _asyncWorkFinished is only touched on the thread running Start.
 */
using JetBrains.Annotations;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace Eldeza.CadPlatform.Tasks;

[DebuggerStepThrough]
public sealed partial class CadTaskMethodBuilder
{
    public static CadTaskMethodBuilder Create() => new();

    /// <summary>
    /// Every call goes to this builder, so methods without a result share the same blocking loop;
    /// its CadTask&lt;CadTaskNoResult&gt; is what Task returns as a CadTask.
    /// </summary>
    private readonly CadTaskMethodBuilder<CadTaskNoResult> _implementation = new();

    public void SetResult() => _implementation.SetResult(default(CadTaskNoResult));

    public void SetException(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        _implementation.SetException(exception);
    }

    public void Start<TStateMachine>(ref TStateMachine stateMachine)
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.Start(ref stateMachine);
    }

    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.AwaitOnCompleted(ref awaiter, ref stateMachine);
    }

    [SecuritySafeCritical]
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public CadTask Task => _implementation.Task;

    [UsedImplicitly]
    public void SetStateMachine(IAsyncStateMachine stateMachine) => _implementation.SetStateMachine(stateMachine);
}

[DebuggerStepThrough]
public sealed class CadTaskMethodBuilder<T>
{
    public static CadTaskMethodBuilder<T> Create() => new();

    /// <summary>
    /// Created together with the builder; the compiler reads it after Start returns, and by then
    /// the method has already finished.
    /// </summary>
    public CadTask<T> Task { get; } = new();

    private volatile IThreadBlocker? _currentThreadBlocker;

    private volatile bool _currentAsyncStepFinished;

    private volatile CancellationTokenSource? _currentAsyncStepCancellationTokenSource;

    /// <summary>
    /// Set only by SetResult or SetException, and both are reached from MoveNext on the thread
    /// running Start.
    /// </summary>
    private bool _asyncWorkFinished;

    public void SetResult(T result)
    {
        Task.Result = result;
        _asyncWorkFinished = true;
    }

    public void SetException(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        _asyncWorkFinished = true;
        Task.SetException(ExceptionDispatchInfo.Capture(exception));
    }

    public void Start<TStateMachine>(ref TStateMachine stateMachine)
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(stateMachine);

        // Each pass runs the state machine up to its next pending await or to its end. Example: a
        // method with two awaits on unfinished tasks takes three passes and blocks after the first
        // two; an await on an already-completed task continues inside the same pass.
        while (!_asyncWorkFinished)
        {
            // Reset before MoveNext so the blocking loop waits for the callback registered during
            // this pass, not for a flag left over from the previous one.
            _currentAsyncStepFinished = false;
            stateMachine.MoveNext();

            // Also covers a body with no pending await: MoveNext then finishes the method and no
            // blocker is created.
            if (_asyncWorkFinished)
            {
                return;
            }

            // A fresh blocker is requested from the configured factory for every wait.
            IThreadBlocker threadBlocker = CadTaskConfiguration.ThreadBlockerFactory?.Invoke() ?? new FallbackThreadBlocker();
            BlockThreadWithThreadBlocker(threadBlocker);
        }
    }

    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);

        // Awaiters that provide ICancellationTokenSourceProvider, such as CadTaskAwaitable,
        // replace the step's token source, even with null; other awaiters leave the field as it
        // is.
        if (awaiter is ICancellationTokenSourceProvider cancellationTokenSourceProvider)
        {
            _currentAsyncStepCancellationTokenSource = cancellationTokenSourceProvider.CancellationTokenSource;
        }

        // Taken as a snapshot, so the callback clears the field only if it still holds this step's
        // source and not one set by a later step.
        CancellationTokenSource? stepCancellationTokenSource = _currentAsyncStepCancellationTokenSource;

        awaiter.OnCompleted(() =>
        {
            // Set before the interrupt, so a blocker woken here sees the flag when the while loop
            // checks it again.
            _currentAsyncStepFinished = true;

            Interlocked.CompareExchange(ref _currentAsyncStepCancellationTokenSource, null, stepCancellationTokenSource);

            // Null if the callback fires before Start reaches the blocking loop; in that case the
            // flag set above stops that loop before it waits at all.
            _currentThreadBlocker?.Interrupt();
        });
    }

    [SecuritySafeCritical]
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);

        if (awaiter is ICancellationTokenSourceProvider cancellationTokenSourceProvider)
        {
            _currentAsyncStepCancellationTokenSource = cancellationTokenSourceProvider.CancellationTokenSource;
        }

        CancellationTokenSource? stepCancellationTokenSource = _currentAsyncStepCancellationTokenSource;

        // Same steps as AwaitOnCompleted; the compiler takes this path for awaiters that implement
        // ICriticalNotifyCompletion, such as CadTaskAwaitable.
        awaiter.UnsafeOnCompleted(() =>
        {
            _currentAsyncStepFinished = true;

            Interlocked.CompareExchange(ref _currentAsyncStepCancellationTokenSource, null, stepCancellationTokenSource);

            _currentThreadBlocker?.Interrupt();
        });
    }

    [UsedImplicitly]
    public void SetStateMachine(IAsyncStateMachine stateMachine)
    {
        // Ниче не делаем. Этот метод нужен, чтобы Completion-action не захватывал state-machine внутри себя.
    }

    /// <summary>
    /// Loops because BlockThread can return before the step is done. FallbackThreadBlocker returns
    /// after 100 ms, so with it a step that finishes at 250 ms is noticed after the third sleep, at
    /// 300 ms.
    /// </summary>
    private void BlockThreadWithThreadBlocker(IThreadBlocker threadBlocker)
    {
        _currentThreadBlocker = threadBlocker;

        while (!_currentAsyncStepFinished)
        {
            // Reads the field on each pass, so the blocker gets the current step's token source,
            // or null once the callback has cleared it.
            threadBlocker.BlockThread(_currentAsyncStepCancellationTokenSource);
        }

        // Cleared once the step ends, so callbacks find no blocker until the next wait sets one.
        _currentThreadBlocker = null;
    }
}
