/*
 * Logs every call into a wrapped concurrent subscriber for the multiple-ventilation-families cache
 * entry, then passes the call on unchanged. The one constructor argument is cast to the
 * non-generic subscriber, the generic subscriber and IDisposable. OnRaise forwards through the
 * generic view and Dispose through the IDisposable view. Around each forward, the logger records a
 * Debug entry for the call, a Debug entry with elapsed milliseconds for the return, and a Warning
 * for any exception, which is then rethrown.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// DebuggerStepThrough makes the debugger skip these members, so stepping continues directly into
/// the wrapped subscriber.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentMultipleVentilationFamiliesNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    /// <summary>
    /// This field and the two below reference the very same object; they differ only in the
    /// interface type through which it is reached.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Each cast throws InvalidCastException when the object does not implement that interface, so
    /// a mismatched object is rejected at construction time.
    /// </summary>
    internal CallLoggerForConcurrentMultipleVentilationFamiliesNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Guard.ThrowIf.Argument.IsNull(logger, "logger");

        this._logger = logger;
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    /// <summary>
    /// An explicit interface member, so code holding this wrapper as its concrete type cannot call
    /// OnRaise without casting to the subscriber interface.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The name logged is the wrapped notifier's method name, so log searches by that name find
        // these entries.
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentMultipleVentilationFamiliesNotifier.OnRaise";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // Interpolating pack calls its ToString. A null pack produces an empty value here instead
        // of throwing.
        __stringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // The timing ends when the inner call returns its Task, so asynchronous work still running
        // after that return is not included in the logged milliseconds.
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
    /// Has no parameters, so the arguments text in the first log entry is an empty string.
    /// </summary>
    public void Dispose()
    {
        const string __methodName = "Eldeza.ProjectErrorsNotification.ConcurrentMultipleVentilationFamiliesNotifier.Dispose";
        var __stringBuilder = new global::System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwards straight to the wrapped object; repeated calls on this wrapper each reach
            // it.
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
