/*
 * Forwards calls to one object that reacts to document attachment, updates document titles and
 * subscribes to two data-cache change events. Each call is logged at debug level before and after
 * it, and as a warning when it throws. The constructor casts the wrapped object to each interface
 * and stores each view in its own field, and each method uses the field for the interface it
 * implements. Both event handlers are explicit interface implementations, so they are reachable
 * only through the matching subscriber interface, not through a reference typed as this class. All
 * methods share one sequence: argument text, call log, stopwatch, forward, then a result log or a
 * warning and rethrow.
 */
namespace Eldeza.CadViewDocuments;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDocumentTitleModifier :  
global::Eldeza.CadViewDocuments.IConcurrentDocumentTitleModifier,
global::Eldeza.CadViewDocuments.IConcurrentDocumentAttachReactor,
global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
global::Eldeza.EventBroker.IConcurrentEventSubscriber,
global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// All five interface fields hold the same wrapped instance under different static types; the
    /// non-generic subscriber view is cast and kept alongside the two generic ones.
    /// </summary>
    private readonly global::Eldeza.CadViewDocuments.IConcurrentDocumentAttachReactor __item0;
    private readonly global::Eldeza.CadViewDocuments.IConcurrentDocumentTitleModifier __item1;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item2;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// The wrapped object must implement every listed interface. Each explicit cast below throws
    /// InvalidCastException during construction when one is missing, so a mismatch shows up here
    /// and not on a later call.
    /// </summary>
    internal CallLoggerForConcurrentDocumentTitleModifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked for null before any cast or assignment runs.
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        this._logger = logger;
        this.__item0 = (global::Eldeza.CadViewDocuments.IConcurrentDocumentAttachReactor)__value;
        this.__item1 = (global::Eldeza.CadViewDocuments.IConcurrentDocumentTitleModifier)__value;
        this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
    }

    /// <summary>
    /// Handles top-level cache change packs for product-data entries. Only the explicit interface
    /// name separates it from the view-data handler below, since both take an EventPack and log the
    /// same OnRaise name.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDocumentTitleModifier.OnRaise";

        var methodArguments = new global::System.Text.StringBuilder();
        // The pack is written through its own ToString, so how much of the event appears in the
        // log depends on that type; a null pack writes nothing after the equals sign.
        methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        // Timing starts after the call log, so building the argument text is not counted.
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only producing the Task is timed and guarded. The elapsed time ends when the Task
            // comes back, and a failure recorded inside the Task reaches the caller without the
            // warning log.
            var __result = this.__item3.OnRaise(pack);
            stopwatch.Stop();
            // ReturnValue logs the Task object, not the outcome of its work.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,__result,stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            // A bare throw keeps the target's exception and stack trace unchanged after the
            // warning is written.
            throw;
        }
    }

    /// <summary>
    /// This does the same forwarding for any-level change packs on view-data entries, through the
    /// second generic subscriber field; its timing and exception rules match the handler above.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDocumentTitleModifier.OnRaise";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__item4.OnRaise(pack);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,__result,stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    public void DocumentAttached(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document, global::Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDocumentTitleModifier.DocumentAttached";

        var methodArguments = new global::System.Text.StringBuilder();
        // For cadEnvironment and documentReference a fixed text is appended instead of the value,
        // so their contents never appear in the log; only the document cookie is written through
        // its ToString.
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        methodArguments.Append($"Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference = RefLike type without ToString() method ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // DocumentAttached belongs to the attach-reactor interface, so it goes through the
            // first field rather than the title-modifier field.
            this.__item0.DocumentAttached(cadEnvironment, document, documentReference);
            // Stopping before the second log keeps logging out of the measured time;
            // ElapsedMilliseconds is a whole number, so a 0.6 ms call logs 0.
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            // No elapsed time is logged on failure; the stopwatch is simply abandoned.
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    public void UpdateDocumentTitle(global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDocumentTitleModifier.UpdateDocumentTitle";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Title updates go through the title-modifier field; the proxy passes the cookie
            // unchanged and adds no checks of its own.
            this.__item1.UpdateDocumentTitle(document);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }
}
