 /*
  * Wraps one concurrent data cache object for ViewDesignTemplate data and passes calls through to
  * it, logging each call. Each member writes its arguments into text and logs it at Debug, then
  * times the delegated call with a Stopwatch. On success it logs the return value, if any, and the
  * elapsed milliseconds at Debug; on failure it logs the exception at Warning and rethrows it. The
  * constructor casts the wrapped object to six interface-typed fields, and each member forwards
  * through one of them. The inner object's DataCacheEntryRequested event is re-raised through this
  * wrapper's own event, so handlers added here receive the inner cache's requests.
  */
 using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

#nullable enable

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members rather than into them, so
/// stepping from a caller lands straight in the inner cache's code.
/// </summary>
[Interceptors.InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentViewDesignTemplateDataCache:
    IConcurrentDataCacheInternal<DwgViewLayoutTemplate.ViewDesignTemplate>
{
    /// <summary>
    /// Backing delegate for the re-raised event. It is null until the first handler is added, and
    /// null again once the last one is removed, which is why the raise site uses ?.Invoke.
    /// </summary>
    private event InitializeDataCacheEventHandler? DataCacheEntryRequested;

    /// <summary>
    /// Explicit implementation, so subscribers reach this event only through an
    /// IConcurrentDataCacheInternal&lt;ViewDesignTemplate&gt; reference. Their handlers are stored
    /// on the wrapper's private event, not on the inner cache.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<DwgViewLayoutTemplate.ViewDesignTemplate>.DataCacheEntryRequested 
    { 
        add 
        {
            // The logged name is a fixed literal rather than one taken by reflection, so renaming
            // this member does not change what the logs show.
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            // Interpolating a delegate calls its ToString, which gives the delegate type name, so
            // the log does not show which method is being subscribed.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The stopwatch starts after the entry log, so the reported time covers only the
            // subscription itself and not the argument formatting or logging.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Adding a handler that is already present adds it a second time, and it then runs
                // twice for each request raised by the inner cache.
                this.DataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // On failure no elapsed time is logged. The bare throw rethrows the same exception
                // with its original stack trace, so callers see exactly what they would see
                // without the wrapper.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }

        remove 
        {
            // Uses the same fixed-literal naming as the add accessor, so add and remove calls
            // differ in the logs only by this name.
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the invocation list unchanged and
                // raises no error; if the handler was added twice, one copy is removed.
                this.DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Attached to the inner cache's event in the constructor. It passes each
    /// InitializeDataCacheEventArgs unchanged to the wrapper's own subscribers and does nothing
    /// when there are none. Unlike the other members it is neither logged nor timed.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        this.DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// The wrapped object is received as object and cast once per interface. The guard calls come
    /// first because casting null to an interface succeeds and would leave every field null.
    /// </summary>
    internal CallLoggerForConcurrentViewDesignTemplateDataCache(
        object __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        // Every cast is checked at run time, so an object that lacks any one of the six interfaces
        // fails here with InvalidCastException and no wrapper is created.
        this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>)__value;
        this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>)__value;
        this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>)__value;
        this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // Subscribes the forwarding method to the inner cache's event through __item3. From then
        // on the inner object holds a reference to this wrapper through that handler.
        this.__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit implementation for IConcurrentDataCache, returning the non-generic entry type. It
    /// logs under the same method name as the public generic overload below, so the log lines do
    /// not show which of the two was called.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Forwards through __item0. Whatever the inner call returns, including null, is logged
            // and returned unchanged.
            var __returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole-millisecond count, so a call that takes 0.7 ms logs
            // 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Public overload returning the typed entry. Besides the return type, it differs from the
    /// explicit one only in forwarding through __item1 instead of __item0.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.ContainsDataEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Forwards through __item2. The boolean result is logged before it is returned.
            var __returnValue = this.__item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.EnsureCacheEntryCreated";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner call returns nothing, so the success line carries only the elapsed time.
            this.__item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate dataCache)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.PushData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // Both arguments are turned into text through their ToString before the try block. An
        // exception thrown by that formatting therefore escapes without the Warning log.
        arguments.Append($"Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Forwards through __item3. The returned entry is logged and then handed back to the
            // caller unchanged.
            var __returnValue = this.__item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> entry, global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate dataCache)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.UpdateData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> entry = {entry} ");
        arguments.Append($"Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The existing entry and the new data go unchanged to the inner UpdateData. The entry
            // was logged through its ToString before the call.
            this.__item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// ClearData has two overloads, one by entry and one by id. They share one logged method name,
    /// and both forward through __item3.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> entry)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The id overload differs from the entry overload only in its argument, so the logged
            // argument text is the only way to tell them apart.
            this.__item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>> handler, TCallContext callContext)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.ForeachDataBasedOn";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>> handler = {handler} ");
        // typeof(TCallContext) writes the actual type argument of this call, for example
        // System.String when TCallContext is string. A generic parameter name cannot appear as
        // literal text.
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The handler and callContext are passed through untouched, so the handler's run time
            // counts toward the logged elapsed time. An exception from the handler that reaches
            // this frame is logged here as a Warning.
            this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.GetOrAddDataCacheEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Forwards through __item4.
            var __returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public System.Type DataId
    {
        get
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentViewDesignTemplateDataCache.get_DataId";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The getter is wrapped like a method with empty argument text. The Type is read
                // from __item2 on every access and is not cached here.
                var __returnValue = this.__item2.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    }
    /// <summary>
    /// All six fields refer to the one object given to the constructor. Each is typed as a single
    /// interface, so every member can call the matching interface member directly.
    /// </summary>
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> __item1;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> __item3;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate> __item4;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Shared by every logged member for its Debug entry and return lines and its Warning failure
    /// line.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
}
