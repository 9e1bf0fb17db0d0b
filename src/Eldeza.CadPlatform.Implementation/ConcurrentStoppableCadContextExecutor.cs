/*
 * Puts a stop switch in front of the executor. After WaitForCurrentAndStopPendingActions, actions
 * queued through Send are skipped when their turn comes. SendIgnoringStop and Execute pass
 * straight through.
 */
namespace Eldeza.CadPlatform.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentStoppableCadContextExecutor : IConcurrentStoppableCadContextExecutor
{
    private readonly IConcurrentCadContextExecutorImplementation _cadContextExecutor;
    private readonly object _syncRoot = new();
    private bool _actionsExecutionStopped;


    public ConcurrentStoppableCadContextExecutor(IConcurrentCadContextExecutorImplementation cadContextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(cadContextExecutor, nameof(cadContextExecutor));


        _cadContextExecutor = cadContextExecutor;
    }



    public void WaitForCurrentAndStopPendingActions()
    {
        lock (_syncRoot)
        {
            // This lock is held for the whole run of each action queued through Send, so setting
            // the flag waits until the current one finishes.
            _actionsExecutionStopped = true;
        }
    }

    public void Send(CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _cadContextExecutor.Send((t) =>
        {
            lock (_syncRoot)
            {
                if (_actionsExecutionStopped)
                {                  
                    // A skipped action is dropped silently and is not queued again.
                    return;
                }
                action.Invoke(t);
            }
        });
    }

    public void SendIgnoringStop(CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _cadContextExecutor.Send(action);
    }

    public void Execute(CadEnvironmentAction action, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _cadContextExecutor.Execute(action, cancellationToken);
    }
}
