/*
 * Wraps one cache object that implements six related cache interfaces and forwards every member
 * call to it, logging each call and its result or failure around the forwarded call. Each member
 * follows the same shape: build a text of its arguments, log it at Debug, start a stopwatch, call
 * the inner object through the field typed as the interface that declares the member, then log the
 * elapsed whole milliseconds (with the return value if there is one) at Debug. On an exception it
 * logs a Warning and rethrows it unchanged. The DataCacheEntryRequested event is not passed
 * through: the constructor subscribes to the inner cache's event and re-raises it to the proxy's
 * own subscribers.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed partial class CallLoggerForConcurrentOutdatedLeaderTemplateDataCache: IConcurrentDataCacheInternal<IOutdatedLeaderTemplateData>, IConcurrentDataCacheWithCreation<IOutdatedLeaderTemplateData>, IConcurrentDataCache<IOutdatedLeaderTemplateData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
    #region Fields

    /// <summary>
    /// The six __item fields hold the same constructor argument, each cast to one interface, so a
    /// forwarding member calls the inner object through the interface that declares that member.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<IOutdatedLeaderTemplateData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<IOutdatedLeaderTemplateData> __item3;
    private readonly IConcurrentDataCacheWithCreation<IOutdatedLeaderTemplateData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every entry and exit record. It is guarded against null in the constructor, so the
    /// members use it without checks.
    /// </summary>
    private readonly ILogger _logger;

    #endregion

    #region Events

    /// <summary>
    /// Private backing event for the proxy's own subscribers. Handlers added through the interface
    /// land here, not on the inner cache, and are reached only when the forwarder below re-raises
    /// the inner event.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Explicit interface event, so it is reachable only through an
    /// IConcurrentDataCacheInternal&lt;IOutdatedLeaderTemplateData&gt; reference. Its add and
    /// remove accessors are logged like the methods.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IOutdatedLeaderTemplateData>.DataCacheEntryRequested
    {
        add
        {
            // Log records carry the inner cache's type name rather than this proxy's, so log
            // readers see calls attributed to ConcurrentOutdatedLeaderTemplateDataCache.
            var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

            // The argument text is built with interpolation, so the handler appears through its
            // ToString, and each appended part ends with a trailing space.
            _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

            // Timing starts after the entry log, so the time spent logging is not counted. On the
            // exception path the elapsed time is never logged.
            var stopwatch = Stopwatch.StartNew();

            try
            {

                // Combining with a null value leaves the invocation list unchanged. Adding the
                // same handler twice makes it run twice per raised event.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                
                stopwatch.Stop();

                // ElapsedMilliseconds is a whole number, so an operation taking 0.7 ms is logged
                // as 0.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // The exception is passed as a structured property rather than formatted into the
                // message text.
                _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

                // A bare throw keeps the original stack trace, so callers see the inner cache's
                // exception as if the proxy were absent.
                throw;
            }
        }
        remove
        {
            // Same log name pattern as add, with the prefix remove_ so the two accessors can be
            // told apart in the logs.
            var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {

                // Removing a handler that was never added leaves the list unchanged, and if a
                // handler was added twice, one removal leaves one copy.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

                throw;
            }
        }
    }

    /// <summary>
    /// Handler attached to the inner cache in the constructor. When the inner cache raises
    /// DataCacheEntryRequested, this passes the same event args to the proxy's subscribers.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        // With no proxy subscribers the backing event is null, and the null-conditional call does
        // nothing. Re-raising is not logged.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    #endregion

    #region Methods

    /// <summary>
    /// This constructor is intended only for DI container
    /// </summary>
    internal CallLoggerForConcurrentOutdatedLeaderTemplateDataCache(object __value, ILogger logger)
    {
        // The null checks come before the casts because casting null to an interface succeeds and
        // would leave every __item field null.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        // Each cast throws InvalidCastException if __value lacks that interface, so the argument
        // must implement all six.
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<IOutdatedLeaderTemplateData>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<IOutdatedLeaderTemplateData>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<IOutdatedLeaderTemplateData>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;

        // Through this subscription the inner cache holds a reference to the proxy. The
        // subscription is set up once here and is not removed in this class.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    #endregion
}

#pragma warning disable
#nullable enable
/// <remarks>
/// This class has been generated by the Eldeza Interceptors infrastructure.
/// Please don't edit code by yourself cause all changes will lost after reshaping the proxied class.
/// </remarks>
partial class CallLoggerForConcurrentOutdatedLeaderTemplateDataCache
{
    #region Methods

    /// <inheritdoc />
    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // Explicit implementation of the non-generic interface, reached only through an
        // IConcurrentDataCache reference. It logs the same method name as the generic overload
        // below, so the two are indistinguishable in the logs.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.GetCacheEntryOrNull";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Goes through __item0, so the inner object's non-generic implementation answers. A
            // null result (no entry) is returned and logged as is.
            var returnValue = __item0.GetCacheEntryOrNull(instanceId);
            
            stopwatch.Stop();

            // The return value is passed to the logger as an object, so it is rendered by the
            // logger and not by the argument StringBuilder.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // Public generic overload returning the typed entry. It is chosen when the proxy is used
        // through its class or through IConcurrentDataCache<IOutdatedLeaderTemplateData>.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.GetCacheEntryOrNull";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Forwards through __item1, the generic interface reference, and passes a null result
            // through unchanged.
            var returnValue = __item1.GetCacheEntryOrNull(instanceId);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.ContainsDataEntry";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // ContainsDataEntry is declared on IConcurrentDataCacheBase, hence __item2. The
            // Boolean result is logged and returned unchanged.
            var returnValue = __item2.ContainsDataEntry(instanceId);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        // Void members log a return line without a value, so a successful call shows only the
        // elapsed time.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.EnsureCacheEntryCreated";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
            // ForeachDataBasedOn all go through __item3, the internal interface reference.
            __item3.EnsureCacheEntryCreated(id);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData dataCache)
    {
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.PushData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // Each argument becomes one "type name = value " segment. For example, with two arguments
        // the logged text is the id segment immediately followed by the dataCache segment.
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The entry returned by the inner cache is returned to the caller as is. The proxy
            // does not wrap it, so calls made on the entry are not logged.
            var returnValue = __item3.PushData(id, dataCache);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public void UpdateData(IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData> entry, global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData dataCache)
    {
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.UpdateData";

        var arguments = new StringBuilder();
        // The entry is formatted through its ToString, so the logged text depends on the inner
        // entry type.
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            __item3.UpdateData(entry, dataCache);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public void ClearData(IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData> entry)
    {
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.ClearData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData> entry = {entry} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Both ClearData overloads log the same method name. Only the argument text, "entry ="
            // versus "id =", shows which one ran.
            __item3.ClearData(entry);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        // Overload taking an id instead of an entry. The argument text differs from the other
        // overload, but the log name is the same.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.ClearData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            __item3.ClearData(id);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData>> handler, TCallContext callContext)
    {
        // Generic method: the proxy forwards TCallContext unchanged, so no boxing or conversion of
        // callContext happens here beyond formatting it for the log.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.ForeachDataBasedOn";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData>> handler = {handler} ");
        // Unlike the other segments, the type name here is computed at run time with typeof, so
        // the log shows the actual TCallContext type, e.g. System.Int32 for an int context.
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The handler is passed through unchanged, so its invocations are not logged
            // individually. If an exception from the handler reaches this call, it is logged and
            // rethrown as thrown by ForeachDataBasedOn.
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callMethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }

    /// <inheritdoc />
    public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IOutdatedLeaderTemplateData>? GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // Despite the name, the declared return type is nullable, and a null from the inner cache
        // is logged and returned.
        var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.GetOrAddDataCacheEntry";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // GetOrAddDataCacheEntry is declared on IConcurrentDataCacheWithCreation, hence
            // __item4.
            var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
            
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

            throw;
        }
    }
    #endregion

    #region Properties

    /// <inheritdoc />
    public Type DataId
    {
        get
        {
            // Property getters are logged under their accessor name, here get_DataId.
            var callMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLeaderTemplateDataCache.get_DataId";

            // A getter has no arguments, so the StringBuilder stays empty and the entry log shows
            // an empty argument text.
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", callMethodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Read through __item2, the IConcurrentDataCacheBase reference, on every access.
                // The value is not cached by the proxy.
                var returnValue = __item2.DataId;
                
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callMethodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", callMethodName, ex);

                throw;
            }
        }
    }
    #endregion
}
#nullable restore
#pragma warning restore
