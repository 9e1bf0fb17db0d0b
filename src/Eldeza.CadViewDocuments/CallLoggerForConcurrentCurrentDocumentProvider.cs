/*
 * Wraps one object that implements the current-document provider, the initializer and two
 * event-subscriber interfaces, and forwards each call of those interfaces to it. Around each call
 * it writes a debug line before and after, and a warning when the call throws. The constructor
 * casts the single wrapped object to each interface once and keeps the results in separate fields,
 * so each method uses the field for its own interface. Every method follows the same order: build
 * the argument text, log the call, start a stopwatch, call through, stop the stopwatch, then
 * either log the result and elapsed time or log and rethrow.
 */
namespace Eldeza.CadViewDocuments;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentCurrentDocumentProvider :  
global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentProvider,
global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentInitializer,
global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentActivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
global::Eldeza.EventBroker.IConcurrentEventSubscriber,
global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentToBeDeactivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// All five interface fields hold the same wrapped instance; only the static type differs, so a
    /// call through any of them reaches the same object and its state.
    /// </summary>
    private readonly global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentInitializer __item0;
    private readonly global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentProvider __item1;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item2;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentActivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentToBeDeactivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// The wrapped object arrives typed as object and must implement all five interfaces. If one is
    /// missing, its explicit cast below throws InvalidCastException during construction rather than
    /// on the first forwarded call.
    /// </summary>
    internal CallLoggerForConcurrentCurrentDocumentProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        this._logger = logger;
        this.__item0 = (global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentInitializer)__value;
        this.__item1 = (global::Eldeza.CadViewDocuments.IConcurrentCurrentDocumentProvider)__value;
        this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentActivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object,global::Eldeza.CadViewDocuments.DocumentToBeDeactivatedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
    }

    public void InitializeCurrentDocument(global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseId? id)
    {
        // The logged name is ConcurrentCurrentDocumentProvider rather than this proxy class, so
        // searching the log by that name finds these lines.
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentCurrentDocumentProvider.InitializeCurrentDocument";

        var methodArguments = new global::System.Text.StringBuilder();
        // Interpolating a null id writes nothing, so a call with null logs "id = " with an empty
        // value; a non-null id logs its ToString text.
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId? id = {id} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        // The stopwatch starts after the call is logged, so the measured time excludes building
        // and writing the argument text.
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item0.InitializeCurrentDocument(id);
            // Stopping before the second log keeps logging out of the time; ElapsedMilliseconds is
            // whole milliseconds, so a 0.7 ms call logs 0.
            stopwatch.Stop();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            // No elapsed time is logged on this path; the stopwatch is left running and discarded,
            // and the warning carries only the name and exception.
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see exactly what the target threw.
            throw;
        }
    }

    public bool TryGetCurrentDocument(out global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentCurrentDocumentProvider.TryGetCurrentDocument";

        // Nothing is appended because the only parameter is an out value, so this call logs an
        // empty Arguments text.
        var methodArguments = new global::System.Text.StringBuilder();
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The target writes the out value straight into the caller's viewId; only the bool
            // result is logged, never the view id.
            var __result = this.__item1.TryGetCurrentDocument(out viewId);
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

    public bool TryGetCurrentDocumentIfSameId(global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId, out global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentCurrentDocumentProvider.TryGetCurrentDocumentIfSameId";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The proxy adds no comparison of its own; databaseId goes through unchanged and the
            // target's bool is returned and logged as is.
            var __result = this.__item1.TryGetCurrentDocumentIfSameId(databaseId, out viewId);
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

    /// <summary>
    /// C# chooses this overload over the deactivation one by the EventPack type argument. Both
    /// overloads log the same OnRaise name, so only the pack text in Arguments tells them apart.
    /// </summary>
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.CadViewDocuments.DocumentActivatedEventArgs> pack)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentCurrentDocumentProvider.OnRaise";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.CadViewDocuments.DocumentActivatedEventArgs> pack = {pack} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} is called {Arguments}",methodName,methodArguments.ToString());

        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only the call that produces the Task is timed and guarded. Elapsed time ends when
            // the Task is returned, not when it completes, and a failure stored in the Task
            // reaches the caller without the warning log.
            var __result = this.__item3.OnRaise(pack);
            stopwatch.Stop();
            // ReturnValue is the Task object itself, not the outcome of its work.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger,@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,__result,stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception ex)
        {
            global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger,@"{MethodName} throws {@Exception}",methodName,ex);
            throw;
        }
    }

    /// <summary>
    /// This mirrors the activation overload for deactivation packs, going through the fourth field;
    /// the same timing and exception rules apply to its Task.
    /// </summary>
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.CadViewDocuments.DocumentToBeDeactivatedEventArgs> pack)
    {
        const string methodName = @"Eldeza.CadViewDocuments.ConcurrentCurrentDocumentProvider.OnRaise";

        var methodArguments = new global::System.Text.StringBuilder();
        methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.CadViewDocuments.DocumentToBeDeactivatedEventArgs> pack = {pack} ");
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
}
