/*
 * Wraps one cache object in a logging proxy for a cache of IProjectFamilyExclusivityViolationData
 * entries, and forwards each member shown to that object unchanged. Each call follows one pattern.
 * It logs the method name and argument values at Debug, times the forwarded call with a Stopwatch,
 * and logs the return value (if any) with the elapsed milliseconds. If the call throws, it logs
 * the exception at Warning and rethrows it. The constructor casts the wrapped object to six cache
 * interfaces and stores each view in its own field, so that object must implement all six. It also
 * subscribes to the wrapped object's DataCacheEntryRequested event and re-raises each notification
 * to handlers registered on the proxy.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Holds the wrapped object once per interface view, plus the logger and the proxy's own event
/// handlers; DebuggerStepThrough makes the debugger step over these forwarding bodies instead of
/// stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectFamilyExclusivityViolationDataCache :
    IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData>,
    IConcurrentDataCacheWithCreation<IProjectFamilyExclusivityViolationData>,
    IConcurrentDataCache<IProjectFamilyExclusivityViolationData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// These six fields all refer to the same object, cast once in the constructor; the field a
    /// method uses decides which interface implementation runs, which matters when the wrapped
    /// object implements members explicitly.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<IProjectFamilyExclusivityViolationData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData> __item3;
    private readonly IConcurrentDataCacheWithCreation<IProjectFamilyExclusivityViolationData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug and Warning line written by the members below; the constructor rejects
    /// a null logger, so it is never null here.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Handlers registered through the proxy; kept separate from the wrapped object's own handler
    /// list and invoked only from OnDataCacheEntryRequested.
    /// </summary>
    private event InitializeDataCacheEventHandler? _dataCacheEntryRequested;

    /// <summary>
    /// Adding or removing a handler here changes only the proxy's delegate, never the wrapped
    /// object's event; notifications still reach these handlers through the subscription made in
    /// the constructor.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData>.DataCacheEntryRequested
    {
        add
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.add_DataCacheEntryRequested";
            StringBuilder arguments = new StringBuilder();
            // The handler is rendered through interpolation, so a null value appears as nothing
            // after the equals sign.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Delegate combination: adding to a null delegate creates it, and adding the same
                // handler twice makes it run twice per notification.
                _dataCacheEntryRequested += value;
                stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.remove_DataCacheEntryRequested";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Delegate removal takes out the last matching occurrence; removing a handler that
                // was never added leaves the list unchanged and does not throw.
                _dataCacheEntryRequested -= value;
                stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Runs when the wrapped object raises its event and passes the same eventArgs instance on to
    /// the proxy's handlers; with no handlers registered, the null-conditional call does nothing.
    /// </summary>
    private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        _dataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Order matters: both null guards run before any cast, and if the value lacks any of the six
    /// interfaces the matching cast throws InvalidCastException, so the constructor fails before it
    /// subscribes to the event.
    /// </summary>
    internal CallLoggerForConcurrentProjectFamilyExclusivityViolationDataCache(Object? __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger,  nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<IProjectFamilyExclusivityViolationData>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<IProjectFamilyExclusivityViolationData>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;

        // After this line the wrapped object's handler list refers to this proxy, so the proxy
        // stays reachable for as long as the wrapped object does.
        __item3.DataCacheEntryRequested += OnDataCacheEntryRequested;
    }

    /// <summary>
    /// Explicit non-generic version, forwarded through __item0; it logs the same methodName as the
    /// public generic overload, so its log lines can be told apart only by context.
    /// </summary>
    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.GetCacheEntryOrNull";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // The argument text is built before the logger call whether or not Debug output is
        // enabled, so the instanceId is formatted on every call.
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // A null result is returned and logged as it is; the proxy does not turn a missing
            // entry into an exception.
            IDataCacheEntry? result = __item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that is cut off, not rounded, so a 0.8 ms call
            // logs as 0 and a 12.9 ms call as 12.
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On this path the stopwatch is not stopped and no elapsed time is logged; the bare
            // throw keeps the original exception and its stack trace for the caller.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Public typed overload, forwarded through __item1; callers holding the class or the generic
    /// interface get this version.
    /// </summary>
    public IDataCacheEntry<IProjectFamilyExclusivityViolationData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.GetCacheEntryOrNull";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IDataCacheEntry<IProjectFamilyExclusivityViolationData>? result = __item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through the IConcurrentDataCacheBase view in __item2, the same view DataId uses.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.ContainsDataEntry";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = __item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Nothing is returned here, so the success line carries only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.EnsureCacheEntryCreated";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Both the id and the data object are written into the argument text through their ToString
    /// output before the data is pushed.
    /// </summary>
    public IDataCacheEntry<IProjectFamilyExclusivityViolationData> PushData(InstanceId id, IProjectFamilyExclusivityViolationData dataCache)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.PushData";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData dataCache = {dataCache} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IDataCacheEntry<IProjectFamilyExclusivityViolationData> result = __item3.PushData(id, dataCache);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The entry and the new data are passed on unchanged; the proxy checks neither of them.
    /// </summary>
    public void UpdateData(IDataCacheEntry<IProjectFamilyExclusivityViolationData> entry, IProjectFamilyExclusivityViolationData dataCache)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.UpdateData";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData dataCache = {dataCache} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Both ClearData overloads log the same methodName; the argument text (an entry here, an id in
    /// the overload below) shows which one ran.
    /// </summary>
    public void ClearData(IDataCacheEntry<IProjectFamilyExclusivityViolationData> entry)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.ClearData";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData> entry = {entry} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Overload that takes an id rather than an entry; forwarded through the same __item3 view as
    /// the other overload.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.ClearData";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The handler runs inside the forwarded call, so the logged elapsed time includes the
    /// handler's time, and any exception it lets escape is logged as this method throwing.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProjectFamilyExclusivityViolationData>> handler, TCallContext callContext)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.ForeachDataBasedOn";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData>> handler = {handler} ");
        // typeof gives the closed type name, e.g. with TCallContext as int and callContext 5 the
        // text is "System.Int32 callContext = 5".
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through the IConcurrentDataCacheWithCreation view in __item4; the result is logged
    /// and returned without any check.
    /// </summary>
    public IDataCacheEntry<IProjectFamilyExclusivityViolationData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.GetOrAddDataCacheEntry";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IDataCacheEntry<IProjectFamilyExclusivityViolationData> result = __item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Even this getter goes through the full logging pattern; its argument text is empty because a
    /// property getter takes no parameters.
    /// </summary>
    public Type DataId
    {
        get
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectFamilyExclusivityViolationDataCache.get_DataId";
            StringBuilder arguments = new StringBuilder();
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The Type is read from the wrapped object on each access; the proxy does not
                // cache it.
                Type result = __item2.DataId;
                stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
