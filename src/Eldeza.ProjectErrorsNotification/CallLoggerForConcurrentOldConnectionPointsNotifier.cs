/*
 * Adds call logging in front of a concurrent subscriber for the old-connection-points cache entry,
 * while leaving its behaviour unchanged. A single object is supplied and cast up front to three
 * interfaces: the non-generic subscriber, the generic subscriber and IDisposable. OnRaise and
 * Dispose pass through the second and third of these views. Each call is bracketed by a Debug
 * entry on entry and a Debug entry with the duration on return. A synchronous exception is written
 * as a Warning and rethrown unchanged.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// The debugger steps over this wrapper's members, so a breakpoint-driven step goes into the
/// wrapped notifier.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentOldConnectionPointsNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    /// <summary>
    /// The same wrapped instance is stored three times under different interface types, so one
    /// object serves both forwarded members.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// The three explicit casts require __value to implement all three interfaces; a missing one
    /// throws InvalidCastException right here.
    /// </summary>
    internal CallLoggerForConcurrentOldConnectionPointsNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Guard.ThrowIf.Argument.IsNull(logger, "logger");

        this._logger = logger;
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    /// <summary>
    /// Implemented explicitly, so callers must see this wrapper as the generic subscriber interface
    /// to reach this method.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // Names the wrapped notifier's method in the log, not this wrapper type.
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentOldConnectionPointsNotifier.OnRaise";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // The pack is rendered with its ToString; for a null pack the rendered value is empty.
        __stringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // Timing stops when the returned Task is obtained, not when it finishes, so only the
        // synchronous portion of the inner call is measured.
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
    /// Nothing is passed in, so the arguments text logged on entry is empty.
    /// </summary>
    public void Dispose()
    {
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentOldConnectionPointsNotifier.Dispose";
        var __stringBuilder = new global::System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Each call on this wrapper goes through to the wrapped object's Dispose.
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
