/*
 * Awaiters for CadTask that always report completion, because a CadTask is only produced after its
 * method has finished. Awaiting one therefore continues at once. GetResult returns the stored
 * result, or rethrows the captured exception with its original stack trace.
 */
using System.Runtime.CompilerServices;

namespace Eldeza.CadPlatform.Tasks;

public struct CadTaskAwaiter<T> : INotifyCompletion
{
    private readonly CadTask<T> _task;

    public CadTaskAwaiter(CadTask<T> task)
    {
        Guard.ThrowIf.Argument.IsNull(task);
        _task = task;
    }

    public T GetResult()
    {
        if (_task.Status == CadTaskStatus.Failed)
        {
            _task.GetException().Throw();
        }

        return _task.Result;
    }

    public bool IsCompleted => true;

    public void OnCompleted(Action? continuation)
    {
        // Runs the continuation inline; normally not reached, because IsCompleted is always true.
        continuation?.Invoke();
    }
}

public struct CadTaskAwaiter : INotifyCompletion
{
    private readonly CadTask _task;

    public CadTaskAwaiter(CadTask task)
    {
        Guard.ThrowIf.Argument.IsNull(task);
        _task = task;
    }

    public void GetResult()
    {
        if (_task.Status == CadTaskStatus.Failed)
        {
            _task.GetException().Throw();
        }
    }

    public bool IsCompleted => true;

    public void OnCompleted(Action? continuation)
    {
        continuation?.Invoke();
    }
}
