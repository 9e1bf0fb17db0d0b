/*
 * Wraps one object that acts as a concurrent subscriber for the multiple-static-graphic-families
 * cache entry, and logs every call that passes through to it. The constructor casts that single
 * object to three interface views, and OnRaise and Dispose each forward to one of them. Each
 * forwarded call writes three log entries: a Debug entry with its arguments on entry, a Debug
 * entry with the elapsed milliseconds on return, and a Warning with the exception before
 * rethrowing it. Both methods build their log lines the same way, so a change to the log format
 * must be made in each method.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call lands in
/// the wrapped subscriber instead of this wrapper.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentMultipleStaticGraphicFamiliesNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    /// <summary>
    /// All three __item fields point at the same instance passed as __value, each typed as a
    /// different interface it must implement.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// The casts are explicit. If the object lacks any of the three interfaces, construction fails
    /// with InvalidCastException rather than later inside OnRaise or Dispose.
    /// </summary>
    internal CallLoggerForConcurrentMultipleStaticGraphicFamiliesNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Guard.ThrowIf.Argument.IsNull(logger, "logger");

        this._logger = logger;
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    /// <summary>
    /// Implemented explicitly, so this is callable only through a reference typed as the generic
    /// subscriber interface, not through the wrapper's own type.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // Log entries carry the wrapped notifier's method name, not this wrapper's class, so the
        // logs read as if they came from the notifier itself.
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentMultipleStaticGraphicFamiliesNotifier.OnRaise";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // The pack is formatted through its ToString. A null pack formats as an empty value, which
        // yields "pack =  " followed by a trailing space.
        __stringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // The stopwatch stops as soon as the inner OnRaise hands back its Task. The logged time
        // therefore covers only the work done before that return, not the Task's completion.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__item1.OnRaise(pack);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Dispose takes no arguments, so its "is called" entry logs an empty arguments string.
    /// </summary>
    public void Dispose()
    {
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentMultipleStaticGraphicFamiliesNotifier.Dispose";
        var __stringBuilder = new global::System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Every Dispose call is forwarded to the wrapped object as is, with timing and logging
            // around it and no tracking of earlier calls.
            __item2.Dispose();
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }
}
