/*
 * Wraps a products-with-old-meshes data cache object behind six cache interfaces and forwards each
 * call to it, logging the arguments at entry, the result and elapsed milliseconds on return, and
 * any exception before rethrowing it. The constructor casts the one wrapped object to every
 * interface once and stores the references, so each member forwards through the matching field.
 * The DataCacheEntryRequested event is not forwarded: subscribers are kept in this wrapper's own
 * delegate. The wrapper subscribes once to the wrapped cache and re-raises each notification to
 * them, so subscribe and unsubscribe calls are logged but raising the event is not.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies;

/// <summary>
/// The DebuggerStepThrough attribute makes the debugger step over these forwarding members instead
/// of stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductsWithOldMeshesDataCache :
    IConcurrentDataCacheInternal<IProductsWithOldMeshesData>,
    IConcurrentDataCacheWithCreation<IProductsWithOldMeshesData>,
    IConcurrentDataCache<IProductsWithOldMeshesData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// Prefix for every logged method name, so a log line reads like a call on the type named here,
    /// for example "...ConcurrentProductsWithOldMeshesDataCache.PushData".
    /// </summary>
    private const string MethodNamePrefix = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldMeshesDataCache.";

    /// <summary>
    /// The six interface fields all refer to the same object given to the constructor, each cast to
    /// one interface.
    /// </summary>
    private readonly IConcurrentDataCache _dataCache;
    private readonly IConcurrentDataCache<IProductsWithOldMeshesData> _typedDataCache;
    private readonly IConcurrentDataCacheBase _dataCacheBase;
    private readonly IConcurrentDataCacheInternal<IProductsWithOldMeshesData> _internalDataCache;
    private readonly IConcurrentDataCacheWithCreation<IProductsWithOldMeshesData> _dataCacheWithCreation;
    private readonly IConcurrentSimpleDataCache _simpleDataCache;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds this wrapper's own subscribers; it stays null until the first add, and only
    /// OnDataCacheEntryRequested raises it.
    /// </summary>
    private event InitializeDataCacheEventHandler? _dataCacheEntryRequested;

    /// <summary>
    /// This is an explicit implementation, so callers can subscribe only through the
    /// IConcurrentDataCacheInternal interface.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithOldMeshesData>.DataCacheEntryRequested
    {
        add
        {
            var methodName = MethodNamePrefix + "add_DataCacheEntryRequested";
            var args = new StringBuilder();
            // Interpolation uses the handler's ToString, which for a delegate yields its type
            // name, and a null value adds nothing after "= ".
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            // The stopwatch starts after the entry log, so the time spent logging arguments is not
            // counted.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // This changes only the local delegate list; the wrapped cache keeps the single
                // subscription made in the constructor.
                _dataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows with the original stack trace, and no elapsed time is
                // logged for a failed call.
                throw;
            }
        }
        remove
        {
            var methodName = MethodNamePrefix + "remove_DataCacheEntryRequested";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _dataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Null checks run before the casts, so a null argument gives an argument error; a non-null
    /// object missing any of the six interfaces fails with an InvalidCastException here instead of
    /// on a later call.
    /// </summary>
    internal CallLoggerForConcurrentProductsWithOldMeshesDataCache(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _dataCache = (IConcurrentDataCache)__value;
        _typedDataCache = (IConcurrentDataCache<IProductsWithOldMeshesData>)__value;
        _dataCacheBase = (IConcurrentDataCacheBase)__value;
        _internalDataCache = (IConcurrentDataCacheInternal<IProductsWithOldMeshesData>)__value;
        _dataCacheWithCreation = (IConcurrentDataCacheWithCreation<IProductsWithOldMeshesData>)__value;
        _simpleDataCache = (IConcurrentSimpleDataCache)__value;
        // This is the only subscription to the wrapped cache. Its handler re-raises to the
        // wrapper's subscribers, so handlers added here see the same event arguments the wrapped
        // cache sends.
        _internalDataCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
    }

    private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        // With no subscribers the delegate is null and the call does nothing.
        _dataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Non-generic overload, reached only through the IConcurrentDataCache interface; it forwards
    /// to _dataCache. It logs under the same name as the typed overload below, so the two look
    /// alike in the log.
    /// </summary>
    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = MethodNamePrefix + "GetCacheEntryOrNull";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _dataCache.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // A null result, meaning no entry for the id, is logged as it is and returned.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The typed overload forwards to _typedDataCache and gives back the entry typed for
    /// IProductsWithOldMeshesData, or null.
    /// </summary>
    public IDataCacheEntry<IProductsWithOldMeshesData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = MethodNamePrefix + "GetCacheEntryOrNull";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _typedDataCache.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards to _dataCacheBase and logs the Boolean answer along with the elapsed time.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        var methodName = MethodNamePrefix + "ContainsDataEntry";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _dataCacheBase.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards to _internalDataCache. As the method returns nothing, the success log carries only
    /// the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        var methodName = MethodNamePrefix + "EnsureCacheEntryCreated";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalDataCache.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Both arguments are appended, each ending in a space, giving for example "…InstanceId id = A
    /// …dataCache = B ". The returned entry comes straight from the wrapped cache.
    /// </summary>
    public IDataCacheEntry<IProductsWithOldMeshesData> PushData(InstanceId id, IProductsWithOldMeshesData dataCache)
    {
        var methodName = MethodNamePrefix + "PushData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        args.Append($"Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _internalDataCache.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The entry passed in is handed to the wrapped cache unchanged, so it should be one that cache
    /// gave out.
    /// </summary>
    public void UpdateData(IDataCacheEntry<IProductsWithOldMeshesData> entry, IProductsWithOldMeshesData dataCache)
    {
        var methodName = MethodNamePrefix + "UpdateData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData> entry = {entry} ");
        args.Append($"Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalDataCache.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// This overload and the one taking an id both log as "ClearData"; only the argument text shows
    /// which of them ran.
    /// </summary>
    public void ClearData(IDataCacheEntry<IProductsWithOldMeshesData> entry)
    {
        var methodName = MethodNamePrefix + "ClearData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalDataCache.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Clears by id through _internalDataCache. Whether an unknown id is ignored or rejected is
    /// left to the wrapped cache, and any exception it throws is logged and rethrown.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        var methodName = MethodNamePrefix + "ClearData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalDataCache.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The handler and context go through unwrapped, so handler calls are not logged one by one,
    /// and their time counts toward this call's elapsed total.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(
        InstanceId instanceId,
        Action<TCallContext, IDataCacheEntry<IProductsWithOldMeshesData>> handler,
        TCallContext callContext)
    {
        var methodName = MethodNamePrefix + "ForeachDataBasedOn";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData>> handler = {handler} ");
        // The context type is read at run time through typeof because it is generic; for
        // TCallContext int and a value of 5 this appends "System.Int32 callContext = 5 ".
        args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalDataCache.ForeachDataBasedOn(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards to _dataCacheWithCreation and returns the entry from the wrapped cache, without
    /// checking it for null.
    /// </summary>
    public IDataCacheEntry<IProductsWithOldMeshesData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        var methodName = MethodNamePrefix + "GetOrAddDataCacheEntry";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards to _dataCacheBase.DataId; as a property getter it is logged as "get_DataId".
    /// </summary>
    public Type DataId
    {
        get
        {
            var methodName = MethodNamePrefix + "get_DataId";
            var args = new StringBuilder();
            // No arguments are appended, so the Arguments placeholder is logged with empty text.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _dataCacheBase.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
