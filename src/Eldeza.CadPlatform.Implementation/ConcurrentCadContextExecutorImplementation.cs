/*
 * Lets callers work with environments built by the injected factory, and retries failed actions.
 * Send and Execute wrap each caller action in a delegate that builds the environment and then
 * invokes the action. When the executor reports a failure, _deferredActions counts the retries and
 * re-queues the delegate through Send. Done and cancelled events drop the count.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Context;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation;

internal sealed class ConcurrentCadContextExecutorImplementation : IConcurrentCadContextExecutorImplementation
{
    private readonly ICadContextExecutor _contextExecutor;
    private readonly ILogger _logger;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    /// <summary>
    /// Keyed by the wrapped delegate instance. Each call to Send or Execute creates a new wrapper.
    /// A retry re-sends that same instance, so its count follows it.
    /// </summary>
    private readonly ConcurrentDictionary<Prisarix.CadInterop.CadEnvironmentAction, int> _deferredActions = new();

    public ConcurrentCadContextExecutorImplementation(ICadContextExecutor contextExecutor, ILogger logger, IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));

        _contextExecutor = contextExecutor;
        _logger = logger;
        _cadEnvironmentFactory = cadEnvironmentFactory;

        _contextExecutor.ActionDone += OnActionDone;
        _contextExecutor.ActionFailed += OnActionFailed;
        _contextExecutor.ActionCancelled += OnActionCancelled;

    }

    public void Send(CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _contextExecutor.Send(new Prisarix.CadInterop.CadEnvironmentAction(environment =>
            {
                var cadEnvironment = _cadEnvironmentFactory.Create(environment);
                action.Invoke(cadEnvironment);
            }));
    }

    public void Execute(CadEnvironmentAction action, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));

        _contextExecutor.Execute(
            new Prisarix.CadInterop.CadEnvironmentAction(environment =>
            {
                var cadEnvironment = _cadEnvironmentFactory.Create(environment);
                action.Invoke(cadEnvironment);
            }), cancellationToken);
    }

    private void OnActionDone(ActionDoneEventArgs args)
    {
        _deferredActions.TryRemove(args.Action, out _);
    }

    private void OnActionCancelled(ActionCancelledEventArgs args)
    {
        _deferredActions.TryRemove(args.Action, out _);
    }

    private void OnActionFailed(ActionFailedEventArgs args)
    {
        var actionFailed = args.Action;
        if (!_deferredActions.TryGetValue(actionFailed, out var failedCount))
        {
            failedCount = 0;
            _deferredActions.TryAdd(actionFailed, failedCount);

        }

        // Trace: first failure adds 0 and re-sends, then the count becomes 1. The second failure
        // re-sends and the count becomes 2. The third failure fails this test, so the entry is
        // removed and logged; the action runs at most three times. Retries always go through Send,
        // even for actions first given to Execute.
        if (failedCount < 2)
        {
            _contextExecutor.Send(actionFailed);
            _deferredActions[actionFailed]++;
        }
        else
        {
            _deferredActions.TryRemove(actionFailed, out _);
            LogFailedAction(actionFailed);
        }

    }

    private void LogFailedAction(Prisarix.CadInterop.CadEnvironmentAction failedAction)
    {
        dynamic failedActionTarget = failedAction.Target;

        Guard.ThrowIf.Variable.IsNull(failedActionTarget);

        // The member named action on the delegate's target is resolved by name at run time. This
        // relies on the wrappers built in Send and Execute capturing a variable called action.
        MethodInfo actionMethodInfo = (MethodInfo)failedActionTarget.action.Method;
        _logger.Warning( "The action {@MethodInfo} failed more that three times and will be remove from queue", actionMethodInfo);
    }
}
