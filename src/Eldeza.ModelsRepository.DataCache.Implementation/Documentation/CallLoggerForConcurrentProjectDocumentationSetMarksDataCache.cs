/*
 * Wraps one cache object behind six cache interfaces and forwards every member to it through the
 * matching interface reference. Each forwarded call is logged at debug level twice: first with the
 * method name and argument text, then with the result, if there is one, and the elapsed
 * milliseconds. If the wrapped call throws, the exception is logged as a warning and rethrown
 * unchanged. Entry-request notifications raised by the wrapped cache are passed on to handlers
 * that subscribed through this proxy, by way of a private event.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// Прокси кэша данных о метках документаций наборов документации проекта в конкурентном варианте.
/// Записывает в журнал вызовы методов кэша, их аргументы, результаты, время выполнения и исключения.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectDocumentationSetMarksDataCache :
    IConcurrentDataCacheInternal<ProjectDocumentationSetMarksData>,
    IConcurrentDataCacheWithCreation<ProjectDocumentationSetMarksData>,
    IConcurrentDataCache<ProjectDocumentationSetMarksData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// Prepended to every logged method name. It names the wrapped cache class rather than this
    /// proxy, so log lines read as calls on that class.
    /// </summary>
    private const string MethodNamePrefix = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetMarksDataCache.";

    /// <summary>
    /// These six fields all refer to the same constructor argument, cast once to each interface, so
    /// every forwarding member calls through the interface that declares it.
    /// </summary>
    private readonly IConcurrentDataCache _dataCache;
    private readonly IConcurrentDataCache<ProjectDocumentationSetMarksData> _typedDataCache;
    private readonly IConcurrentDataCacheBase _dataCacheBase;
    private readonly IConcurrentDataCacheInternal<ProjectDocumentationSetMarksData> _internalDataCache;
    private readonly IConcurrentDataCacheWithCreation<ProjectDocumentationSetMarksData> _dataCacheWithCreation;
    private readonly IConcurrentSimpleDataCache _simpleDataCache;
    private readonly ILogger _logger;

    /// <summary>
    /// Handlers attached through the proxy are stored here instead of on the wrapped cache. The
    /// wrapped cache carries only the proxy's own handler, and OnSourceDataCacheEntryRequested
    /// relays each notification to this list.
    /// </summary>
    private event InitializeDataCacheEventHandler? ForwardedDataCacheEntryRequested;

    /// <summary>
    /// Событие, которое возникает при возникновении запроса на добавление записи в кэше.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<ProjectDocumentationSetMarksData>.DataCacheEntryRequested
    {
        // Builds the logged argument text from the handler's string form, then combines the
        // handler into the private event; adding a null handler leaves the event unchanged.
        add
        {
            const string methodName = MethodNamePrefix + "add_DataCacheEntryRequested";
            var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            try
            {
                ForwardedDataCacheEntryRequested += value;
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would get without the proxy.
                LogFailure(methodName, exception);
                throw;
            }
        }
        // Mirrors add: removing a handler that was never added leaves the event unchanged, and the
        // call is still logged.
        remove
        {
            const string methodName = MethodNamePrefix + "remove_DataCacheEntryRequested";
            var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            try
            {
                ForwardedDataCacheEntryRequested -= value;
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Both arguments are null-checked before any cast. Each cast throws InvalidCastException if
    /// the instance lacks that interface, so the instance must implement all six interfaces or
    /// construction fails.
    /// </summary>
    internal CallLoggerForConcurrentProjectDocumentationSetMarksDataCache(object instance, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<object>(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        _dataCache = (IConcurrentDataCache)instance;
        _typedDataCache = (IConcurrentDataCache<ProjectDocumentationSetMarksData>)instance;
        _dataCacheBase = (IConcurrentDataCacheBase)instance;
        _internalDataCache = (IConcurrentDataCacheInternal<ProjectDocumentationSetMarksData>)instance;
        _dataCacheWithCreation = (IConcurrentDataCacheWithCreation<ProjectDocumentationSetMarksData>)instance;
        _simpleDataCache = (IConcurrentSimpleDataCache)instance;
        // Subscribes last, after every field is assigned. Handlers added to the proxy later still
        // receive notifications, because the relay reads the private event each time the wrapped
        // cache raises it.
        _internalDataCache.DataCacheEntryRequested += OnSourceDataCacheEntryRequested;
    }

    /// <summary>
    /// Has no arguments, so the call line logs an empty argument string.
    /// </summary>
    public Type DataId
    {
        get
        {
            const string methodName = MethodNamePrefix + "get_DataId";
            var stopwatch = LogCall(methodName, string.Empty);
            try
            {
                return LogReturn(methodName, _dataCacheBase.DataId, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Explicit implementation for the untyped interface, forwarded through _dataCache. It logs
    /// under the same name as the typed overload below, so log lines alone do not show which
    /// overload was called.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = MethodNamePrefix + "GetCacheEntryOrNull";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        try
        {
            return LogReturn(methodName, _dataCache.GetCacheEntryOrNull(instanceId), stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Typed overload forwarded through _typedDataCache. The result is passed through unchanged
    /// after logging, including when it is null.
    /// </summary>
    public IDataCacheEntry<ProjectDocumentationSetMarksData> GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = MethodNamePrefix + "GetCacheEntryOrNull";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        try
        {
            return LogReturn(methodName, _typedDataCache.GetCacheEntryOrNull(instanceId), stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    public bool ContainsDataEntry(InstanceId instanceId)
    {
        const string methodName = MethodNamePrefix + "ContainsDataEntry";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        try
        {
            return LogReturn(methodName, _dataCacheBase.ContainsDataEntry(instanceId), stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Nothing is returned, so the non-generic LogReturn records only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        const string methodName = MethodNamePrefix + "EnsureCacheEntryCreated";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        try
        {
            _internalDataCache.EnsureCacheEntryCreated(id);
            LogReturn(methodName, stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The argument text uses the ToString of the identifier and the data object, so the log detail
    /// depends on how those types format themselves.
    /// </summary>
    public IDataCacheEntry<ProjectDocumentationSetMarksData> PushData(InstanceId id, ProjectDocumentationSetMarksData dataCache)
    {
        const string methodName = MethodNamePrefix + "PushData";
        var stopwatch = LogCall(methodName,
            $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} " +
            $"Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetMarksData dataCache = {dataCache} ");
        try
        {
            return LogReturn(methodName, _internalDataCache.PushData(id, dataCache), stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    public void UpdateData(IDataCacheEntry<ProjectDocumentationSetMarksData> entry, ProjectDocumentationSetMarksData dataCache)
    {
        const string methodName = MethodNamePrefix + "UpdateData";
        var stopwatch = LogCall(methodName,
            $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetMarksData> entry = {entry} " +
            $"Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetMarksData dataCache = {dataCache} ");
        try
        {
            _internalDataCache.UpdateData(entry, dataCache);
            LogReturn(methodName, stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Logs under the same name as the InstanceId overload below; the argument text tells them
    /// apart ("entry =" here, "id =" there).
    /// </summary>
    public void ClearData(IDataCacheEntry<ProjectDocumentationSetMarksData> entry)
    {
        const string methodName = MethodNamePrefix + "ClearData";
        var stopwatch = LogCall(methodName,
            $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetMarksData> entry = {entry} ");
        try
        {
            _internalDataCache.ClearData(entry);
            LogReturn(methodName, stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    public void ClearData(InstanceId id)
    {
        const string methodName = MethodNamePrefix + "ClearData";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        try
        {
            _internalDataCache.ClearData(id);
            LogReturn(methodName, stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The argument text includes the runtime name of TCallContext, taken from typeof, and the
    /// handler delegate's string form. The wrapped cache invokes the handler, so the logged elapsed
    /// time includes the time spent inside every handler call.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProjectDocumentationSetMarksData>> handler, TCallContext callContext)
    {
        const string methodName = MethodNamePrefix + "ForeachDataBasedOn";
        var stopwatch = LogCall(methodName,
            $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} " +
            $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetMarksData>> handler = {handler} " +
            $"{typeof(TCallContext)} callContext = {callContext} ");
        try
        {
            _internalDataCache.ForeachDataBasedOn(instanceId, handler, callContext);
            LogReturn(methodName, stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through _dataCacheWithCreation, the only member that uses that reference.
    /// </summary>
    public IDataCacheEntry<ProjectDocumentationSetMarksData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        const string methodName = MethodNamePrefix + "GetOrAddDataCacheEntry";
        var stopwatch = LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        try
        {
            return LogReturn(methodName, _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId), stopwatch);
        }
        catch (Exception exception)
        {
            LogFailure(methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The event is read once through the null-conditional operator, so with no subscribers nothing
    /// happens. A handler removed concurrently cannot cause a null reference here. The relay itself
    /// is not logged.
    /// </summary>
    private void OnSourceDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        ForwardedDataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Logs before starting the stopwatch, so the time spent writing the call line is not counted
    /// in the reported duration.
    /// </summary>
    private Stopwatch LogCall(string methodName, string arguments)
    {
        LoggerExtensions.Debug<string, string>(_logger, "{MethodName} is called {Arguments}", methodName, arguments);
        return Stopwatch.StartNew();
    }

    /// <summary>
    /// Stops the stopwatch before logging so that writing the return line is excluded.
    /// ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.8 ms is reported
    /// as 0 ms.
    /// </summary>
    private void LogReturn(string methodName, Stopwatch stopwatch)
    {
        stopwatch.Stop();
        LoggerExtensions.Debug<string, long>(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }

    /// <summary>
    /// Returns the result it was given, so each forwarding member can log and return in a single
    /// expression.
    /// </summary>
    private TResult LogReturn<TResult>(string methodName, TResult result, Stopwatch stopwatch)
    {
        stopwatch.Stop();
        LoggerExtensions.Debug<string, TResult, long>(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
    }

    /// <summary>
    /// Runs on failure with no elapsed time: the stopwatch from LogCall is never stopped or
    /// reported on this path.
    /// </summary>
    private void LogFailure(string methodName, Exception exception)
    {
        LoggerExtensions.Warning<string, Exception>(_logger, "{MethodName} throws {@Exception}", methodName, exception);
    }
}
