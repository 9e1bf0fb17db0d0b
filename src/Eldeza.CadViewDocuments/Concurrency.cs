/*
 * Wraps concurrent CAD services and event subscribers in logging proxies that forward every call
 * unchanged to the wrapped object. Before each call, a proxy writes a Debug entry with a fixed
 * method name and a text rendering of the arguments. It times the forwarded call with a Stopwatch
 * and logs the return value and elapsed milliseconds. If the call throws, it logs a Warning with
 * the exception and rethrows it. The only state a proxy holds is its logger and readonly
 * references to the wrapped object. The multi-interface proxies take a plain object and cast it
 * once to each interface they forward to.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.BIM.ValueObjects.TopologyRepresentation;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments;

#region Widespread concurrent implementations
/// <summary>
/// DebuggerStepThrough makes the debugger step over this proxy's code, so stepping into a call
/// lands in the wrapped implementation.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentBlockTableRecordLayerSetter : IConcurrentBlockTableRecordLayerSetter {
    /// <summary>
    /// Wrapped implementation that does the real work; it is set once in the constructor and never
    /// replaced.
    /// </summary>
    private readonly IConcurrentBlockTableRecordLayerSetter __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// The constructor passes both references to the Guard check before storing them, and there is
    /// no other way to set the fields. A proxy built this way always has both references assigned.
    /// </summary>
    internal CallLoggerForConcurrentBlockTableRecordLayerSetter(IConcurrentBlockTableRecordLayerSetter __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public void SetEntitiesLayer(ObjectId layerId, ObjectId mainBlockTableRecordId, OpenCadObjectService openCadObjectService) {
        // The logged name is the wrapped class's method, not the proxy's, so log entries read as
        // if they came from the implementation itself.
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentBlockTableRecordLayerSetter.SetEntitiesLayer";
        var arguments = new StringBuilder();
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId layerId = {layerId} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId mainBlockTableRecordId = {mainBlockTableRecordId} ");
        // This argument is not formatted at all. The log always shows this fixed text in its
        // place, so no value is read from the service object.
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        // The entry is written before the forwarded call, so it still appears when the call later
        // throws or never returns.
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the argument text is built and logged, so the logged time covers
        // only the wrapped call.
        var stopwatch = Stopwatch.StartNew();
        try {
            // Forwards the arguments exactly as received; the proxy neither validates nor changes
            // them.
            __item0.SetEntitiesLayer(layerId, mainBlockTableRecordId, openCadObjectService);
            stopwatch.Stop();
            // This completion entry is only reached when the call returns normally. On an
            // exception, control jumps to the catch before the stopwatch is stopped, so no elapsed
            // time is logged.
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            // Any exception type is caught so it can be logged at Warning level together with the
            // method name.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception object with its original stack trace, so
            // callers see exactly what the wrapped setter threw.
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentBlockTableRecordsCloner : IConcurrentBlockTableRecordsCloner {
    private readonly IConcurrentBlockTableRecordsCloner __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentBlockTableRecordsCloner(IConcurrentBlockTableRecordsCloner __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Forwards a clone attempt and returns the wrapped cloner's boolean unchanged; the proxy adds
    /// no fallback of its own when the result is false.
    /// </summary>
    public bool TryClone(ObjectId sourceRecordId, CadDatabaseCookie sourceDatabase, string destinationRecordName, CadDatabaseCookie destinationDatabase, OpenCadObjectService openCadObjectService, BlocksWithProxyCloningStrategy blocksWithProxyCloningStrategy, out ObjectId destinationRecordId) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentBlockTableRecordsCloner.TryClone";
        var arguments = new StringBuilder();
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId sourceRecordId = {sourceRecordId} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie sourceDatabase = {sourceDatabase} ");
        arguments.Append($"string destinationRecordName = {destinationRecordName} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        // The cloning strategy is written with its own string form; for an enum that is the member
        // name, for other types whatever ToString returns.
        arguments.Append($"Eldeza.CadViewDocuments.BlocksWithProxyCloningStrategy blocksWithProxyCloningStrategy = {blocksWithProxyCloningStrategy} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // The out parameter is handed straight to the wrapped call, so the caller receives
            // exactly the id that call assigns. If the call throws, there is no return value to
            // use.
            bool result = __item0.TryClone(sourceRecordId, sourceDatabase, destinationRecordName, destinationDatabase, openCadObjectService, blocksWithProxyCloningStrategy, out destinationRecordId);
            stopwatch.Stop();
            // The boolean result is logged before it is returned, so each entry pairs with the
            // outcome the caller sees.
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentClipSourceModelSpaceProvider : IConcurrentClipSourceBlockProvider {
    private readonly IConcurrentClipSourceBlockProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentClipSourceModelSpaceProvider(IConcurrentClipSourceBlockProvider __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public bool TryGetSourceBlock(CadDatabaseProvider databaseProvider, OpenCadObjectService openCadObjectService, ViewId sourceViewId, out ClipSourceBlock sourceBlock) {
        // Like the other proxies, this logs the wrapped class's method name rather than the
        // interface's.
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipSourceModelSpaceProvider.TryGetSourceBlock";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.Services.CadDatabaseProvider databaseProvider = RefLike type without ToString() method ");
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId sourceViewId = {sourceViewId} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // The source block out value passes through unchanged from the wrapped provider, under
            // the same success and exception rules as TryClone.
            bool result = __item0.TryGetSourceBlock(databaseProvider, openCadObjectService, sourceViewId, out sourceBlock);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentCachingSphereTessellatorFactory : IConcurrentSphereTessellatorFactory {
    private readonly IConcurrentSphereTessellatorFactory __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentCachingSphereTessellatorFactory(IConcurrentSphereTessellatorFactory __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// The factory call is forwarded with both line counts unchanged. Checking their range is left
    /// entirely to the wrapped factory.
    /// </summary>
    public ISphereTessellator Create(int horizontalLines, int verticalLines) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentCachingSphereTessellatorFactory.Create";
        var arguments = new StringBuilder();
        arguments.Append($"int horizontalLines = {horizontalLines} ");
        arguments.Append($"int verticalLines = {verticalLines} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            ISphereTessellator result = __item0.Create(horizontalLines, verticalLines);
            stopwatch.Stop();
            // The returned tessellator is logged through its string form and then handed back as
            // the same reference, not a copy or another wrapper.
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentClipReferenceSourceViewDataChangePropagationReactor : IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber {
    private readonly IConcurrentEventSubscriber __item0;
    private readonly IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The constructor takes object, so the type cannot be checked at compile time. The explicit
    /// casts below throw InvalidCastException when the value lacks either interface, before the
    /// proxy is ever usable.
    /// </summary>
    internal CallLoggerForConcurrentClipReferenceSourceViewDataChangePropagationReactor(object __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentEventSubscriber)__value;
        // Both casts run on the same instance, so the fields are two views of one subscriber.
        __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
    }

    /// <summary>
    /// This is an explicit interface implementation, so it can only be called through the generic
    /// subscriber interface, which is how an event broker would invoke it.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceSourceViewDataChangePropagationReactor.OnRaise";
        var arguments = new StringBuilder();
        // The event pack is written with its string form, so what the log shows depends on how the
        // pack formats itself.
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // Only the synchronous part is timed and guarded here. The stopwatch stops once the
            // Task is returned, not when it completes. An exception stored in the Task surfaces
            // later to whoever awaits it, and this catch never sees it.
            Task result = __item1.OnRaise(pack);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            // The same Task is returned, so the caller awaits the wrapped subscriber's work
            // directly.
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentClipReferenceStructureChangePropagationReactor : IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber {
    private readonly IConcurrentEventSubscriber __item0;
    private readonly IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// As with the previous reactor, a value that lacks either subscriber interface fails a cast
    /// here with InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentClipReferenceStructureChangePropagationReactor(object __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentEventSubscriber)__value;
        __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceStructureChangePropagationReactor.OnRaise";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // Timing and the catch cover only the call that produces the Task, not the
            // asynchronous work behind it.
            Task result = __item1.OnRaise(pack);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentClipReferenceViewportsChangesPropagator : IConcurrentClipReferenceViewportsChangesPropagator, IConcurrentDocumentDetachReactor, IConcurrentDatabaseAttachReactor, IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator, ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber {
    private readonly IConcurrentClipReferenceViewportsChangesPropagator __item0;
    private readonly IConcurrentDatabaseAttachReactor __item1;
    private readonly IConcurrentDocumentDetachReactor __item2;
    private readonly IConcurrentEventSubscriber __item3;
    private readonly IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator, ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy> __item4;
    private readonly ILogger _logger;

    /// <summary>
    /// All five casts must succeed on the same object, so the wrapped value has to implement every
    /// listed interface. The first failing cast throws InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentClipReferenceViewportsChangesPropagator(object __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        // Used by RequestPropagationToSourceViewports, RequestRepropagationForAllViewports and
        // PruneViewports.
        __item0 = (IConcurrentClipReferenceViewportsChangesPropagator)__value;
        __item1 = (IConcurrentDatabaseAttachReactor)__value;
        __item2 = (IConcurrentDocumentDetachReactor)__value;
        __item3 = (IConcurrentEventSubscriber)__value;
        __item4 = (IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator, ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
    }

    Task IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator, ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<ClipReferenceViewportPropagationRequestEventArgs> pack) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.OnRaise";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.CadViewDocuments.ClipReferenceViewportPropagationRequestEventArgs> pack = {pack} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // The loop-publish subscriber's Task is returned as is. The logged time ends when the
            // Task is handed back, before any awaited work finishes.
            Task result = __item4.OnRaise(pack);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// A propagation request is forwarded with the target view and viewport unchanged. Only how
    /// long the request call itself takes is measured.
    /// </summary>
    public void RequestPropagationToSourceViewports(ViewId targetViewId, CadViewport targetViewport) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.RequestPropagationToSourceViewports";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId targetViewId = {targetViewId} ");
        arguments.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.CadViewport targetViewport = {targetViewport} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // Goes through the propagator interface, the same reference that PruneViewports and
            // RequestRepropagationForAllViewports use.
            __item0.RequestPropagationToSourceViewports(targetViewId, targetViewport);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// This method has no parameters, so the argument builder stays empty.
    /// </summary>
    public void RequestRepropagationForAllViewports() {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.RequestRepropagationForAllViewports";
        var arguments = new StringBuilder();
        // The Arguments placeholder receives an empty string, so the entry ends with the method
        // name and "is called".
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            __item0.RequestRepropagationForAllViewports();
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The set of current viewport ids is passed by reference to the wrapped propagator. The proxy
    /// neither copies nor enumerates it.
    /// </summary>
    public void PruneViewports(ViewId targetViewId, IReadOnlySet<nuint> actualViewPortIds) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.PruneViewports";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId targetViewId = {targetViewId} ");
        // The set is interpolated with its ToString, so the logged text depends on the concrete
        // set type and may not list the ids.
        arguments.Append($"System.Collections.Generic.IReadOnlySet<System.UIntPtr> actualViewPortIds = {actualViewPortIds} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // PruneViewports forwards through the same propagator reference as the two request
            // methods, so all three reach one implementation.
            __item0.PruneViewports(targetViewId, actualViewPortIds);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The environment and the document reference are not formatted; fixed text stands in for them.
    /// Only the database cookie is rendered.
    /// </summary>
    public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.DatabaseAttached";
        var arguments = new StringBuilder();
        arguments.Append("Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        arguments.Append("Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference = RefLike type without ToString() method ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // Forwarded through the database-attach reactor reference, which the constructor cast
            // from the same object as every other field.
            __item1.DatabaseAttached(cadEnvironment, database, documentReference);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded before the document is detached; any exception from the wrapped reactor is logged
    /// and rethrown to the caller.
    /// </summary>
    public void DocumentWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId) {
        const string methodName = "Eldeza.CadViewDocuments.ConcurrentClipReferenceViewportsChangesPropagator.DocumentWillBeDetached";
        var arguments = new StringBuilder();
        arguments.Append("Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try {
            // Uses the document-detach reactor reference. Like the other void methods, it logs
            // only the elapsed time, with no return value.
            __item2.DocumentWillBeDetached(cadEnvironment, database, viewId);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
#endregion
