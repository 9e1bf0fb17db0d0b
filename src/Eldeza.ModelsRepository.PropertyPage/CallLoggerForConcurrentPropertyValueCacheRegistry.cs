/*
 * Sits in front of an object that both reacts to top-level data-cache changes and acts as a
 * registry of per-property value caches, logging every call it forwards. The one target is cast to
 * three interfaces in the constructor, so it must implement all of them or construction throws
 * InvalidCastException. OnRaise logs once its returned task completes, while
 * GetOrCreatePropertyCache and Clear are synchronous and log right after the forwarded call
 * returns. Each exception thrown synchronously by the target is logged and rethrown with a bare
 * throw, so callers see the original stack trace.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPropertyValueCacheRegistry
    : IConcurrentEventSubscriber<IDataCacheEntry<IFamilyDescriptionData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
      IConcurrentEventSubscriber,
      IConcurrentPropertyValueCacheRegistry
{
    private readonly IConcurrentEventSubscriber _subscriber;
    private readonly IConcurrentEventSubscriber<IDataCacheEntry<IFamilyDescriptionData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> _cacheChangedSubscriber;
    private readonly IConcurrentPropertyValueCacheRegistry _registry;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPropertyValueCacheRegistry(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _subscriber = (IConcurrentEventSubscriber)target;
        _cacheChangedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<IFamilyDescriptionData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)target;
        _registry = (IConcurrentPropertyValueCacheRegistry)target;
    }

    /// <summary>
    /// Returns the target's task itself, so awaiting callers see its result, cancellation or fault
    /// directly; a null task from the target is logged as an error and returned unchanged.
    /// Synchronous throws are logged at error level here, whereas the two synchronous methods below
    /// log them as warnings.
    /// </summary>
    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyValueCacheRegistry.OnRaise";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            Task task = _cacheChangedSubscriber.OnRaise(pack);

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

        // The stopwatch is stopped inside the continuation, so a task that finishes 120 ms after
        // the call logs as returning for 120 ms; a cancelled one logs that same span as cancelled,
        // and a faulted one logs its AggregateException as a warning with no elapsed time.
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

    /// <summary>
    /// Both arguments are written into the debug entry, forwarded unchanged, and the target's cache
    /// is returned exactly as produced; the returned cache is also included in the completion log.
    /// </summary>
    public IConcurrentPropertyValueCache GetOrCreatePropertyCache(IDataCacheEntry<IFamilyDescriptionData> cacheEntry, IPropertyDescriptionData propertyDescriptionData)
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyValueCacheRegistry.GetOrCreatePropertyCache";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> cacheEntry = {cacheEntry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData propertyDescriptionData = {propertyDescriptionData} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            IConcurrentPropertyValueCache cache = _registry.GetOrCreatePropertyCache(cacheEntry, propertyDescriptionData);

            // Stopping before logging keeps the log call's own cost out of the measured time; on a
            // throw the stopwatch is left running and only the exception is logged.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, cache, stopwatch.ElapsedMilliseconds);

            return cache;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Takes no arguments, so an empty string fills the Arguments placeholder and the message
    /// template stays the same as in the other methods.
    /// </summary>
    public void Clear()
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyValueCacheRegistry.Clear";

        _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

        var stopwatch = Stopwatch.StartNew();

        try
        {
            _registry.Clear();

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
