/*
 * Wraps an object that handles selection-set-changed events and logs each OnRaise call it
 * forwards: a debug entry with the event pack, then a timed outcome once the returned task
 * finishes. The constructor casts the single target to the subscriber interface, so a target
 * lacking it fails at construction with InvalidCastException. Timing runs from just before the
 * forwarded call until the task completes, so the logged milliseconds include the asynchronous
 * work as well as the synchronous part.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ProductSelectionSet;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPropertyPageSelectedObjectHolder
    : IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
    private readonly IConcurrentEventSubscriber _subscriber;
    private readonly IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> _selectionSetChangedSubscriber;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPropertyPageSelectedObjectHolder(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _subscriber = (IConcurrentEventSubscriber)target;
        _selectionSetChangedSubscriber = (IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)target;
    }

    /// <summary>
    /// Hands back the target's own task, not a wrapper, so callers await the target's work directly
    /// and the logging continuation stays on the side. A synchronous throw from the target is
    /// logged as an error and rethrown with its stack intact; a null task is logged as an error and
    /// passed through as is.
    /// </summary>
    public Task OnRaise(EventPack<SelectionSetChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyPageSelectedObjectHolder.OnRaise";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack = {pack} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            Task task = _selectionSetChangedSubscriber.OnRaise(pack);

            if (task is not null)
                LogOnCompletion(task, methodName, stopwatch);
            else
                _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);

            return task!;
        }
        catch (Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }

        // ExecuteSynchronously lets the continuation run on the thread that completes the task. A
        // cancelled task logs at debug level, a faulted one logs its AggregateException as a
        // warning, and a finished one logs its elapsed time, e.g. 40 ms if it completed 40 ms
        // after the call.
        void LogOnCompletion(Task runningTask, string name, Stopwatch watch) =>
            runningTask.ContinueWith(completedTask =>
            {
                watch.Stop();

                if (completedTask.IsCanceled)
                    _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
                else if (completedTask.IsFaulted)
                    _logger.Warning("{MethodName} throws {@Exception}", name, completedTask.Exception);
                else
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
            }, TaskContinuationOptions.ExecuteSynchronously);
    }
}
