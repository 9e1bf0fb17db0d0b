/*
 * Wraps one data cache for product cyclic dependency data and logs every call made to it, while
 * leaving its behaviour unchanged. The constructor takes the inner cache as a plain object and
 * casts it to each cache interface it must serve, keeping one typed field per interface. Each
 * member then follows the same pattern: it logs the method name and arguments at debug level,
 * starts a stopwatch, forwards to the inner cache, and logs the return value and elapsed
 * milliseconds. On failure it logs a warning with the exception and rethrows. The inner cache's
 * entry-requested event is re-raised to handlers that subscribed on this wrapper.
 */
using System;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using IProductCyclicDependenciesData = Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
#nullable enable
/// <summary>
/// The debugger steps over this class's members, so stepping from a caller lands straight in the
/// inner cache instead of stopping in the logging code.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentProductCyclicDependenciesDataCache : IConcurrentDataCacheInternal<IProductCyclicDependenciesData>, IConcurrentDataCacheWithCreation<IProductCyclicDependenciesData>
{
    /// <summary>
    /// Fields item0 to item5 all hold the same inner object. Each is typed to one interface, so
    /// every member forwards through the interface that declares it.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    /// <summary>
    /// Used by the public typed GetCacheEntryOrNull, which returns entries typed to
    /// IProductCyclicDependenciesData.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> __item1;
    /// <summary>
    /// Serves ContainsDataEntry and DataId.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    /// <summary>
    /// Used for the write and iteration members and for the event subscription made in the
    /// constructor.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> __item3;
    /// <summary>
    /// Used only by GetOrAddDataCacheEntry.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> __item4;
    /// <summary>
    /// Only assigned in the constructor. Its cast still makes construction fail if the inner object
    /// does not implement this interface.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every call, return and warning record this wrapper writes.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Holds the handlers that subscribed on this wrapper. The inner cache never sees them
    /// directly; they run only when the inner cache's own event reaches the relay method below.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// This is an explicit implementation, so callers can subscribe only through the
    /// IConcurrentDataCacheInternal view of this object. Custom accessors let each subscribe and
    /// unsubscribe be logged like any other call.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IProductCyclicDependenciesData>.DataCacheEntryRequested
    {
        add 
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.add_DataCacheEntryRequested";
            StringBuilder messageBuilder = new();
            // The handler is formatted through string interpolation, so the log shows its ToString
            // text, usually the delegate type name rather than the target method.
            messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
            // The stopwatch covers only the delegate combine below, so the reported time is
            // normally close to zero.
            Stopwatch sw = Stopwatch.StartNew();
            try 
            {
                // Subscribing the same handler twice adds it twice, and it will then run twice per
                // event.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
    catch (Exception exception)
            {
                // A failed subscription is logged without an elapsed time. Using a bare throw
                // rethrows the exception with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove 
        {
            // Uses the same naming form as the add accessor, so the two appear as a matching pair
            // in the logs.
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.remove_DataCacheEntryRequested";
            StringBuilder messageBuilder = new();
            messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try 
            {
                // Removing a handler that was never added leaves the list unchanged and does not
                // throw. After a duplicate subscription, one removal takes away only one of the
                // copies.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
    catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

/// <summary>
/// Вызывает все подписанные обработчики события InitializeDataCacheEventHandler.DataCacheEntryRequested 
/// </summary>
private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
{
    // The null-conditional call skips raising when no handler is subscribed. Handlers run in
    // subscription order, and if one of them throws, the later ones do not run and the exception
    // goes back to whatever raised the inner event.
    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
}

    /// <summary>
    /// The inner cache arrives as object. Type checking therefore happens at run time through the
    /// casts below, not at compile time.
    /// </summary>
    internal CallLoggerForConcurrentProductCyclicDependenciesDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // The null checks come before any cast, so a missing argument gives an argument error
        // instead of a failed cast.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // Each cast throws InvalidCastException if the object lacks that interface, so the object
        // must implement all six interfaces or construction fails.
        this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>)__value;
        this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>)__value;
        this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>)__value;
        this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // This subscription is what connects the two events. Without it, handlers added to this
        // wrapper would never run. It happens last, after every field is set, so a relay during
        // construction cannot find missing fields.
        this.__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.GetCacheEntryOrNull";
        StringBuilder messageBuilder = new();
        // The argument text is built even when debug logging is switched off, so every call pays
        // the cost of formatting the instance id.
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // A null result, meaning no entry exists, is logged and returned like any other value,
            // not treated as an error.
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
            sw.Stop();
            // The elapsed time is the stopwatch's whole milliseconds, so a call that takes less
            // than 1 ms is logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache{T}.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // Uses the same logged name as the explicit overload above, so log lines alone cannot tell
        // which interface the call came through.
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.GetCacheEntryOrNull";
        StringBuilder messageBuilder = new();
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // Forwards through item1, so the typed entry comes straight from the inner cache with
            // no conversion.
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>? returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // The logged name, like the others, names the wrapped cache type rather than this wrapper,
        // so log searches by that name find calls made through the wrapper.
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.ContainsDataEntry";
        StringBuilder messageBuilder = new();
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // The answer is a snapshot from the inner cache. With concurrent writers, another
            // thread may have added or cleared the entry by the time the caller acts on it.
            bool returnValue = this.__item2.ContainsDataEntry(instanceId);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.EnsureCacheEntryCreated";
        StringBuilder messageBuilder = new();
        // The parameter is named id here, not instanceId, and the argument text keeps that name,
        // so log lines show "id =".
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // Nothing is returned, so the success log records only the elapsed time.
            this.__item3.EnsureCacheEntryCreated(id);
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId,T)" />
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.PushData";
        StringBuilder messageBuilder = new();
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // Both arguments are appended in parameter order into a single Arguments string. The data
        // object appears through its ToString result.
        messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // The entry returned by the inner cache is passed back to the caller unchanged after
            // it is logged.
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> returnValue = this.__item3.PushData(id, dataCache);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry{T},T)" />
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> entry, global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.UpdateData";
        StringBuilder messageBuilder = new();
        // The entry is formatted through its ToString, so how much the log reveals depends on the
        // entry type.
        messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> entry = {entry} ");
        messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // The wrapper adds no locking, so any concurrency guarantees come only from the inner
            // cache.
            this.__item3.UpdateData(entry, dataCache);
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry{T})" />
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> entry)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.ClearData";
        StringBuilder messageBuilder = new();
        // The ClearData overloads share a method name in the logs. They can be told apart only by
        // the argument text, "entry =" here and "id =" in the other.
        messageBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // Clears through an entry object that the caller already holds, for example one
            // returned by PushData or GetOrAddDataCacheEntry.
            this.__item3.ClearData(entry);
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.ClearData";
        StringBuilder messageBuilder = new();
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // Clears by id without needing an entry reference. What happens when no entry exists
            // is decided by the inner cache.
            this.__item3.ClearData(id);
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{T}.ForeachDataBasedOn{TCallContext}(global::Eldeza.ModelsRepository.DataProvider.InstanceId,System.Action{TCallContext,global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry{T}},TCallContext)" />
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>> handler, TCallContext callContext)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.ForeachDataBasedOn";
        StringBuilder messageBuilder = new();
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        messageBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData>> handler = {handler} ");
        // typeof yields the actual type argument, so a call with an int context logs "System.Int32
        // callContext = 5" instead of the generic parameter name.
        messageBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // The handler runs inside this forwarded call. Its time therefore counts toward the
            // logged elapsed time, and an exception from the handler is logged here as a warning
            // before it is rethrown.
            this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation{T}.GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId)" />
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.GetOrAddDataCacheEntry";
        StringBuilder messageBuilder = new();
        // Only the id is logged on entry. Whether an entry was found or newly created can be seen
        // only in the returned value's text.
        messageBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try 
        {
            // Uses item4, the only member that goes through the creation interface.
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProductCyclicDependenciesData> returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
    catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.DataId" />
    public System.Type DataId
    {
        get
        {
            // The getter is logged like a method, under its accessor name get_DataId, so each
            // property read also writes two debug records.
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductCyclicDependenciesDataCache.get_DataId";
            // The StringBuilder stays empty because a getter has no arguments, so the Arguments
            // placeholder logs an empty string.
            StringBuilder messageBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try 
            {
                // Returns the Type that the inner cache reports as its data id, read through
                // item2.
                System.Type returnValue = this.__item2.DataId;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
    catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
