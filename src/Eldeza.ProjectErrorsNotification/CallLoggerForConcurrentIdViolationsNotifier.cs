/*
 * Adds logging around every call to one wrapped event subscriber and passes each call on
 * unchanged. The wrapped object implements three typed subscriber interfaces, the untyped one and
 * IDisposable. The constructor casts that single object to each interface once and keeps each
 * typed view in its own field, so each explicit OnRaise forwards through the field for its own
 * interface. Each forwarded call takes the same path: a Debug entry line with the method name and
 * argument text, then the timed inner call, then a Debug exit line with the result and elapsed
 * milliseconds. If the inner call throws synchronously, a Warning line is written and the
 * exception is rethrown.
 */
namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Tells the debugger to step over these members, since each one only adds logging around the
/// wrapped call.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentIdViolationsNotifier : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// All five item fields refer to the one object given to the constructor, and each field is
    /// typed as one interface that object must implement.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;

    /// <summary>
    /// This is the IDisposable view of the wrapped object, and Dispose forwards to it.
    /// </summary>
    private readonly System.IDisposable __item4;

    /// <summary>
    /// Receives the entry line, the exit line and any exception line for every forwarded call.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Receives the wrapped object typed only as object, together with the logger, and checks both
    /// for null before storing anything.
    /// </summary>
    internal CallLoggerForConcurrentIdViolationsNotifier(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        // Each explicit cast throws InvalidCastException if __value lacks that interface, so
        // construction fails unless the wrapped object implements all three typed subscriber
        // interfaces, the untyped one and IDisposable.
        this.__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item4 = (System.IDisposable)__value;
    }

    /// <summary>
    /// Forwards the family id violation event to the wrapped subscriber through __item1.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // All three OnRaise wrappers write the same method name text. Log lines can only be told
        // apart by their argument text, and the two AnyLevel variants write identical argument
        // text.
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentIdViolationsNotifier.OnRaise";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        // String interpolation formats the pack through its ToString, and a null pack becomes an
        // empty value instead of throwing.
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch stops as soon as the inner OnRaise returns its Task. ElapsedTime therefore
        // measures only the synchronous part of the call, not the time until the Task completes.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            System.Threading.Tasks.Task returnValue = this.__item1.OnRaise(pack);
            stopwatch.Stop();
            // The value logged here is the Task object itself, not its result or final state.
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            // Only exceptions thrown before the inner call returns reach this handler. A failure
            // carried inside the returned Task passes through without any Warning line.
            Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so the caller sees the wrapped
            // subscriber's exception unchanged.
            throw;
        }
    }

    /// <summary>
    /// Wraps the call in the same way as the family variant, but forwards the product id violation
    /// event through __item2.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentIdViolationsNotifier.OnRaise";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            System.Threading.Tasks.Task returnValue = this.__item2.OnRaise(pack);
            stopwatch.Stop();
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Wraps the call in the same way, but forwards the project-level violation event through
    /// __item3. Its argument text names TopLevelDataCacheChangedEventArgs, which separates it in
    /// the log from the two AnyLevel variants.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentIdViolationsNotifier.OnRaise";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            System.Threading.Tasks.Task returnValue = this.__item3.OnRaise(pack);
            stopwatch.Stop();
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards disposal to the wrapped object with the same entry, timing and exception logging.
    /// There are no parameters, so nothing is appended to the arguments text, and the exit line
    /// carries no return value.
    /// </summary>
    public void Dispose()
    {
        string methodName = @"Eldeza.ProjectErrorsNotification.ConcurrentIdViolationsNotifier.Dispose";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // If the wrapped Dispose throws, this method logs a Warning and rethrows, so the
            // caller still sees the failure.
            this.__item4.Dispose();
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
