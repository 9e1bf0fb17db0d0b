/*
 * Forwards calls to one object that attaches DWG documents or databases to views, detaches them,
 * and subscribes to any-level cache changes of space DWG view data. Every forwarded call is logged
 * at debug level with its arguments and elapsed time, and as a warning when it throws. The
 * constructor casts the wrapped object to each interface once. Attach and reattach calls go
 * through the attacher field, the two detach calls through the detacher field, and cache events
 * through the subscriber field. Exceptions are rethrown unchanged and return values passed back as
 * received, so the proxy changes only what is logged. Its fields are readonly and set only in the
 * constructor, so it adds no state between calls.
 */
namespace Eldeza.CadViewDocuments;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDwgDocumentAttacher :  
global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentAttacher,
global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentsDetacher,
global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    /// <summary>
    /// All four interface fields refer to the same wrapped instance, each under the static type of
    /// one interface this class implements.
    /// </summary>
    private readonly global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentAttacher __item0;
    private readonly global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentsDetacher __item1;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item2;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Requires an object that implements all four interfaces; a missing one makes its explicit
    /// cast throw InvalidCastException here, before the proxy can be used. Null arguments are
    /// checked first.
    /// </summary>
    internal CallLoggerForConcurrentDwgDocumentAttacher(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        this._logger = logger;
        this.__item0 = (global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentAttacher)__value;
        this.__item1 = (global::Eldeza.CadViewDocuments.IConcurrentDwgDocumentsDetacher)__value;
        this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
    }

    /// <summary>
    /// The only event handler here is an explicit interface implementation, reachable only through
    /// the subscriber interface for space DWG view data.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The logged name is ConcurrentDwgDocumentAttacher.OnRaise, not this proxy's name. Every
        // method below uses the same prefix, so one search by that class name finds all of them.
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.OnRaise";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Timing and the catch cover only the call that returns the Task. Elapsed time ends
            // when the Task is handed back, not when the work completes, and a failure stored in
            // the Task skips the warning log.
            var __result = this.__item3.OnRaise(pack);
            stopwatch.Stop();
            // ReturnValue is the Task object, not a result of the handled change.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,__result,stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            // The bare throw passes on the original exception and stack trace after logging.
            throw;
        }
    }

    /// <summary>
    /// The list is forwarded as received, with no copy or check, so an empty or null list reaches
    /// the target unchanged.
    /// </summary>
    public void AttachOpenedDwgs(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewsIds)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.AttachOpenedDwgs";

        var methodArguments = new global::System.Text.StringBuilder();
        // The list is interpolated as one object, so the log shows whatever its ToString returns
        // rather than each view id; a null list leaves the value empty.
        methodArguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.ViewId> viewsIds = {viewsIds} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item0.AttachOpenedDwgs(viewsIds);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    /// <summary>
    /// Any exception the target raises here is logged as a warning and then rethrown as is, so
    /// callers that expect this method to throw still see the same exception.
    /// </summary>
    public void AttachToDatabaseOrThrow(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database, global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.AttachToDatabaseOrThrow";

        var methodArguments = new global::System.Text.StringBuilder();
        // cadEnvironment is replaced by a fixed placeholder text, so its value never reaches the
        // log; the database cookie and view id are written via their ToString.
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Database attachment and document attachment both use the attacher field; they differ
            // only in passing a database cookie or a document cookie to the target.
            this.__item0.AttachToDatabaseOrThrow(cadEnvironment, database, viewId);
            stopwatch.Stop();
            // ElapsedMilliseconds is truncated to whole milliseconds, so a 1.9 ms call logs 1;
            // logging cost is excluded because the stopwatch stops first.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    public void AttachToDocumentOrThrow(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document, global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.AttachToDocumentOrThrow";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        // The resulting Arguments text is the environment placeholder followed by the cookie's and
        // the view id's ToString texts, each segment ending in a space.
        methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item0.AttachToDocumentOrThrow(cadEnvironment, document, viewId);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    /// <summary>
    /// Reattach goes through the attacher field, not the detacher, because it belongs to the
    /// attacher interface.
    /// </summary>
    public void ReattachToViewForRenamedDocument(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document, string newName)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.ReattachToViewForRenamedDocument";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        // A null newName interpolates as an empty string, so the log reads "string newName = "
        // followed by a space with no value.
        methodArguments.Append($"string newName = {newName} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item0.ReattachToViewForRenamedDocument(cadEnvironment, document, newName);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    /// <summary>
    /// Detach and DetachAllAttachedDocuments go through the detacher field, the second view of the
    /// same wrapped object.
    /// </summary>
    public void Detach(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.Detach";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        // Timing starts only after the call line is logged, so the logged duration covers the
        // target's detach work alone.
        try
        {
            this.__item1.Detach(cadEnvironment, database);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            // On failure the stopwatch is abandoned and no duration is logged; the warning carries
            // only the method name and exception.
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    /// <summary>
    /// Takes only the environment, so its logged Arguments text is just the fixed placeholder and
    /// does not tell one call from another.
    /// </summary>
    public void DetachAllAttachedDocuments(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentDwgDocumentAttacher.DetachAllAttachedDocuments";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item1.DetachAllAttachedDocuments(cadEnvironment);
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            // Rethrowing keeps the target's exception, so a failed detach never turns into a
            // normal return.
            throw;
        }
    }
}
