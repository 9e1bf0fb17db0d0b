/*
 * Adds logging around every call to one wrapped documentation-sets subscriber and passes each call
 * on unchanged. The constructor casts a single object to the typed subscriber interface, the
 * untyped one and IDisposable, and keeps each view in a field. OnRaise and Dispose then run the
 * same pattern: a Debug entry line, the timed inner call, a Debug exit line, or a Warning followed
 * by a rethrow when the call throws.
 */
namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Tells the debugger to step over these members, since each one only adds logging around the
/// wrapped call.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentMixedDocumentationSetsNotifier : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
{
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

    private readonly System.IDisposable __item2;

    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Both arguments are checked for null, and each cast throws InvalidCastException if __value
    /// lacks the target interface.
    /// </summary>
    internal CallLoggerForConcurrentMixedDocumentationSetsNotifier(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item2 = (System.IDisposable)__value;
    }

    /// <summary>
    /// Forwards the documentation-sets event through __item1. The argument text contains the pack
    /// formatted through its ToString.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentMixedDocumentationSetsNotifier.OnRaise";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The timing covers only the time until the inner call returns its Task, and the
            // logged return value is that Task object.
            System.Threading.Tasks.Task returnValue = this.__item1.OnRaise(pack);
            stopwatch.Stop();
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            // Only synchronous throws are logged here. A bare throw then passes the original
            // exception and stack trace to the caller.
            Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards disposal to the wrapped object through __item2, logging entry and exit with elapsed
    /// milliseconds. A failure is logged as a Warning and rethrown.
    /// </summary>
    public void Dispose()
    {
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentMixedDocumentationSetsNotifier.Dispose";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item2.Dispose();
            stopwatch.Stop();
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
