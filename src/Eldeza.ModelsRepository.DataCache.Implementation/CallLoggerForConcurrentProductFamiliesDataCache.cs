/*
 * Wraps one product families data cache object behind each cache interface it exposes, so every
 * call is logged and timed on its way to that object. Each member passes a log name, formatted
 * argument text and a delegate to one of the two Invoke helpers. These write a Debug entry, run
 * the delegate under a stopwatch, then log the result and elapsed milliseconds, or log a Warning
 * and rethrow. The inner cache's entry-requested event is relayed: the constructor subscribes once
 * to it, and events are replayed to handlers added through this wrapper.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// The debugger steps over these members, so stepping into a call lands in the wrapped cache rather
/// than in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductFamiliesDataCache : IConcurrentDataCacheInternal<IProductFamiliesData>, IConcurrentDataCacheWithCreation<IProductFamiliesData>, IConcurrentDataCache<IProductFamiliesData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
    /// <summary>
    /// Prefix for each logged member name; members append the accessor or method name, as in
    /// get_DataId.
    /// </summary>
    private const string TargetName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductFamiliesDataCache.";

    /// <summary>
    /// All six fields point at the same object, each typed as one interface so explicit and
    /// implicit members call the right overload.
    /// </summary>
    private readonly IConcurrentDataCache _dataCache;
    private readonly IConcurrentDataCache<IProductFamiliesData> _typedDataCache;
    private readonly IConcurrentDataCacheBase _dataCacheBase;
    private readonly IConcurrentDataCacheInternal<IProductFamiliesData> _dataCacheInternal;
    private readonly IConcurrentDataCacheWithCreation<IProductFamiliesData> _dataCacheWithCreation;
    private readonly IConcurrentSimpleDataCache _simpleDataCache;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds handlers added through this wrapper; they stay here, not on the inner cache, and
    /// receive events relayed by OnInnerDataCacheEntryRequested.
    /// </summary>
    private event InitializeDataCacheEventHandler ForwardedDataCacheEntryRequested;

    internal CallLoggerForConcurrentProductFamiliesDataCache(object instance, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<object>(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        // Each cast throws InvalidCastException unless the instance implements all six interfaces,
        // so a partly matching object fails here rather than on a later call.
        _dataCache = (IConcurrentDataCache)instance;
        _typedDataCache = (IConcurrentDataCache<IProductFamiliesData>)instance;
        _dataCacheBase = (IConcurrentDataCacheBase)instance;
        _dataCacheInternal = (IConcurrentDataCacheInternal<IProductFamiliesData>)instance;
        _dataCacheWithCreation = (IConcurrentDataCacheWithCreation<IProductFamiliesData>)instance;
        _simpleDataCache = (IConcurrentSimpleDataCache)instance;
        // Subscribed once for the wrapper's lifetime; outside handlers are never attached to the
        // inner cache directly.
        _dataCacheInternal.DataCacheEntryRequested += new InitializeDataCacheEventHandler(OnInnerDataCacheEntryRequested);
    }

    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductFamiliesData>.DataCacheEntryRequested
    {
        // Adding and removing handlers is logged like any other call, but it only changes the
        // forwarded list held by this wrapper.
        add => Invoke(
            TargetName + "add_DataCacheEntryRequested",
            $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
            () => ForwardedDataCacheEntryRequested += value);
        remove => Invoke(
            TargetName + "remove_DataCacheEntryRequested",
            $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
            () => ForwardedDataCacheEntryRequested -= value);
    }

    /// <summary>
    /// No parameters, so an empty argument string is logged.
    /// </summary>
    public Type DataId => Invoke(
        TargetName + "get_DataId",
        string.Empty,
        () => _dataCacheBase.DataId);

    /// <summary>
    /// The explicit and typed overloads log under the same name, so log entries alone do not show
    /// which interface was used.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId) => Invoke(
        TargetName + "GetCacheEntryOrNull",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
        () => _dataCache.GetCacheEntryOrNull(instanceId));

    public IDataCacheEntry<IProductFamiliesData> GetCacheEntryOrNull(InstanceId instanceId) => Invoke(
        TargetName + "GetCacheEntryOrNull",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
        () => _typedDataCache.GetCacheEntryOrNull(instanceId));

    public bool ContainsDataEntry(InstanceId instanceId) => Invoke(
        TargetName + "ContainsDataEntry",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
        () => _dataCacheBase.ContainsDataEntry(instanceId));

    public void EnsureCacheEntryCreated(InstanceId id) => Invoke(
        TargetName + "EnsureCacheEntryCreated",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
        () => _dataCacheInternal.EnsureCacheEntryCreated(id));

    public IDataCacheEntry<IProductFamiliesData> PushData(InstanceId id, IProductFamiliesData dataCache) => Invoke(
        TargetName + "PushData",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} Eldeza.ModelsRepository.DataCache.IProductFamiliesData dataCache = {dataCache} ",
        () => _dataCacheInternal.PushData(id, dataCache));

    public void UpdateData(IDataCacheEntry<IProductFamiliesData> entry, IProductFamiliesData dataCache) => Invoke(
        TargetName + "UpdateData",
        $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductFamiliesData> entry = {entry} Eldeza.ModelsRepository.DataCache.IProductFamiliesData dataCache = {dataCache} ",
        () => _dataCacheInternal.UpdateData(entry, dataCache));

    public void ClearData(IDataCacheEntry<IProductFamiliesData> entry) => Invoke(
        TargetName + "ClearData",
        $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductFamiliesData> entry = {entry} ",
        () => _dataCacheInternal.ClearData(entry));

    /// <summary>
    /// Shares the ClearData log name with the entry overload; the argument text, id versus entry,
    /// tells them apart.
    /// </summary>
    public void ClearData(InstanceId id) => Invoke(
        TargetName + "ClearData",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
        () => _dataCacheInternal.ClearData(id));

    /// <summary>
    /// typeof(TCallContext) puts the closed type argument into the log, e.g. System.Int32
    /// callContext = 5 when called with an int.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductFamiliesData>> handler, TCallContext callContext) => Invoke(
        TargetName + "ForeachDataBasedOn",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} "
            + $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductFamiliesData>> handler = {handler} "
            + $"{typeof(TCallContext)} callContext = {callContext} ",
        () => _dataCacheInternal.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext));

    public IDataCacheEntry<IProductFamiliesData> GetOrAddDataCacheEntry(InstanceId instanceId) => Invoke(
        TargetName + "GetOrAddDataCacheEntry",
        $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
        () => _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId));

    /// <summary>
    /// Relays the inner cache's event; with no handlers added, the null-conditional call does
    /// nothing.
    /// </summary>
    private void OnInnerDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        ForwardedDataCacheEntryRequested?.Invoke(eventArgs);
    }

    private T Invoke<T>(string methodName, string arguments, Func<T> call)
    {
        // Callers have already formatted the arguments, so the interpolated text is built even
        // when Debug output is off.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            T result = call();
            stopwatch.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a 0.4 ms call logs 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure no elapsed time is logged; throw; rethrows the same exception with its
            // original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    private void Invoke(string methodName, string arguments, Action call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            call();
            stopwatch.Stop();
            // Void calls log only the elapsed time, with no return value.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
