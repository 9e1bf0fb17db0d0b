/*
 * Wraps one product families data controller so that its event-subscriber callback and its family
 * added and removed handlers are logged and timed before they reach the wrapped object. The
 * constructor casts the instance to three interfaces. Each member passes a log name, formatted
 * argument text and a delegate to an Invoke helper. That helper logs the call, runs it under a
 * stopwatch, then logs the outcome and elapsed milliseconds, or logs a Warning and rethrows.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider.Events;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductFamiliesDataController : IConcurrentProductFamiliesDataController, IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
    /// <summary>
    /// Prefix joined with each method name to form the logged name.
    /// </summary>
    private const string TargetName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductFamiliesDataController.";

    private readonly IConcurrentEventSubscriber _subscriber;
    private readonly IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
    private readonly IConcurrentProductFamiliesDataController _controller;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentProductFamiliesDataController(object instance, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<object>(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        // The casts throw InvalidCastException when the instance lacks any of the three
        // interfaces, so construction fails early.
        _subscriber = (IConcurrentEventSubscriber)instance;
        _typedSubscriber = (IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)instance;
        _controller = (IConcurrentProductFamiliesDataController)instance;
    }

    /// <summary>
    /// OnRaise returns a Task, so Invoke&lt;T&gt; times and logs only until the task is returned;
    /// work finishing later, and exceptions surfacing through the awaited task, fall outside the
    /// timing and the Warning entry.
    /// </summary>
    Task IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<InitializeDataCacheEventArgs> pack) => Invoke(
        TargetName + "OnRaise",
        $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs> pack = {pack} ",
        () => _typedSubscriber.OnRaise(pack));

    /// <summary>
    /// The added and removed handlers return nothing, so they use the void Invoke and log no return
    /// value.
    /// </summary>
    public void OnFamiliesAdded(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack) => Invoke(
        TargetName + "OnFamiliesAdded",
        $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs> pack = {pack} ",
        () => _controller.OnFamiliesAdded(pack));

    public void OnFamiliesRemoved(EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack) => Invoke(
        TargetName + "OnFamiliesRemoved",
        $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs> pack = {pack} ",
        () => _controller.OnFamiliesRemoved(pack));

    private T Invoke<T>(string methodName, string arguments, Func<T> call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            T result = call();
            stopwatch.Stop();
            // For OnRaise, the logged return value is the Task object itself, not its outcome.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // Elapsed time is skipped on failure; throw; keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    private void Invoke(string methodName, string arguments, Action call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            call();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
