/*
 * Wraps one controller object that implements four event-subscriber interfaces. It forwards each
 * call to that object and logs the call, its argument, how long it took and any exception. The
 * constructor casts the single wrapped object to each interface. Subscribe and the top-level
 * OnRaise log synchronously around the forwarded call. The invalidate OnRaise instead times the
 * returned task until it finishes, through a continuation.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductCyclicDependenciesDataCacheController : IConcurrentEventRouterSubscriber,
    IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber, IConcurrentEventSubscriber<ConcurrentProductCyclicDependenciesDataCacheController,
        ProductCyclicDependenciesInvalidateEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// These four fields hold the same wrapped object, each typed as one interface, so each method
    /// forwards to the matching view.
    /// </summary>
    private readonly IConcurrentEventRouterSubscriber __item0;
    private readonly IConcurrentEventSubscriber __item1;
    private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProductData>,
        TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy> __item2;
    private readonly IConcurrentEventSubscriber<ConcurrentProductCyclicDependenciesDataCacheController,
        ProductCyclicDependenciesInvalidateEventArgs,
        ILoopPublishStrategy, IAnyThreadExecutorStrategy> __item3;
    private readonly ILogger _logger;

    /// <summary>
    /// Every cast below throws InvalidCastException unless __value implements all four interfaces,
    /// so only such an object can be wrapped.
    /// </summary>
    internal CallLoggerForConcurrentProductCyclicDependenciesDataCacheController(object __value, ILogger logger)
    {
        // Both nulls are rejected before any cast runs.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentEventRouterSubscriber)__value;
        __item1 = (IConcurrentEventSubscriber)__value;
        __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs,  IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
        __item3 = (IConcurrentEventSubscriber<ConcurrentProductCyclicDependenciesDataCacheController, ProductCyclicDependenciesInvalidateEventArgs,  ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        // The logged name is that of the wrapped controller's method, not this proxy's, so log
        // lines read as if the controller logged them.
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies.ConcurrentProductCyclicDependenciesDataCacheController.Subscribe";
        var builder = new StringBuilder();
        // The argument is rendered through interpolation, so it uses eventRouter's ToString, and a
        // null router appears as empty text.
        builder.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
        const string message = "{MethodName} is called {Arguments}";
        _logger.Debug(message, methodName, builder.ToString());
        // The stopwatch starts after the call is logged, so the logging cost is left out of the
        // elapsed time.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.Subscribe(eventRouter);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            // A bare throw rethrows the exception with its original stack trace, after the log
            // entry is written.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies.ConcurrentProductCyclicDependenciesDataCacheController.OnRaise";
        var builder = new StringBuilder();
        builder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        const string message = "{MethodName} is called {Arguments}";
        _logger.Debug(message, methodName, builder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The time measured here ends when the Task is handed back, not when it completes,
            // because this overload never waits on it.
            var returnValue = __item2.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public Task OnRaise(EventPack<ProductCyclicDependenciesInvalidateEventArgs> pack)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies.ConcurrentProductCyclicDependenciesDataCacheController.OnRaise";
        var builder = new StringBuilder();
        builder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies.ProductCyclicDependenciesInvalidateEventArgs> pack = {pack} ");
        const string message = "{MethodName} is called {Arguments}";
        _logger.Debug(message, methodName, builder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item3.OnRaise(pack);
            // A null task cannot take a continuation, so it is logged as an error and passed back
            // to the caller unchanged.
            if(returnValue is null)
            {
                _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                return returnValue!;
            }
            // The stopwatch keeps running here and is stopped by the continuation when the task
            // ends.
            SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
            return returnValue;
        }
        catch(Exception ex)
        {
            // Only exceptions thrown before a task exists land here. Faults inside the task are
            // logged by the continuation instead.
            _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The caller gets the original task, not the continuation, so its own awaiting still sees the
    /// real outcome. ExecuteSynchronously runs the logging on the thread that completes the task.
    /// </summary>
    private void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
    {
        task.ContinueWith(completedTask =>
        {
            stopwatch.Stop();
            // Cancellation is tested first. The faulted branch logs the task's AggregateException
            // rather than an unwrapped inner exception.
            if(completedTask.IsCanceled)
            {
                _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            else if(completedTask.IsFaulted)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
            }
            else
            {
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }
}
