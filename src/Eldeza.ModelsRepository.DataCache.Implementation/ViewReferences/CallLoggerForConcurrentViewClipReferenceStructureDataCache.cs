/*
 * Wraps one data cache for view clip reference structure data, logs every call made through it,
 * and passes each member on unchanged to the wrapped object. The constructor casts that single
 * object to six cache interfaces and keeps each view in its own field. Each member calls through
 * the field typed by the interface it implements. Every member follows the same sequence: format
 * its arguments, log a Debug entry, time the inner call with a stopwatch, then log the result and
 * elapsed milliseconds at Debug, or log a Warning and rethrow if the inner call fails. The
 * DataCacheEntryRequested event is relayed: the wrapper listens to the inner cache's event and
 * raises it again for its own subscribers.
 */
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.ViewReferences;


namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper members instead of stopping
/// inside them, so stepping into a call stops in the wrapped cache's code.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentViewClipReferenceStructureDataCache
  : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>,
    IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>,
    IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// The fields __item0 to __item5 all hold the same object passed to the constructor, each typed
    /// as one implemented interface. The field a member calls through decides which of the inner
    /// object's interface implementations runs, which matters for explicitly implemented members
    /// such as the non-generic GetCacheEntryOrNull.
    /// </summary>
    private readonly IConcurrentDataCache __item0;

    private readonly IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> __item1;

    private readonly IConcurrentDataCacheBase __item2;

    private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> __item3;

    private readonly IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> __item4;

    private readonly IConcurrentSimpleDataCache __item5;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Backing field for the wrapper's own event. It is separate from the inner cache's event, and
    /// the add and remove accessors below change only this field.
    /// </summary>
    private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit interface event, so subscribers must hold the wrapper through an
    /// IConcurrentDataCacheInternal reference to reach it.
    /// </summary>
    event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>.DataCacheEntryRequested
    {
        add
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            // Interpolation formats the delegate with its ToString, which for a delegate gives its
            // type name rather than the target method.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The handler is attached only to the wrapper; it runs when the inner cache raises
                // its event and the forwarding method below relays it.
                this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                // On failure no elapsed time is logged, and the bare throw rethrows the original
                // exception with its stack trace intact.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the delegate unchanged and does
                // not throw.
                this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwarding target subscribed to the inner cache's event in the constructor; it passes the
    /// same eventArgs object to the wrapper's subscribers synchronously, on the thread that raised
    /// the inner event.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(
      Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        // Copying the delegate to a local before the null check means that a concurrent removal of
        // the last handler between the check and the call cannot cause a NullReferenceException.
        var handler = this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        // With no subscribers on the wrapper, the inner cache's event is dropped here.
        if (handler != null)
            handler(eventArgs);
    }

    internal CallLoggerForConcurrentViewClipReferenceStructureDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        // The guards must run before the casts, because casting null to an interface succeeds and
        // would leave every field null until the first call failed.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        // Each cast throws InvalidCastException if __value lacks that interface, so the wrapped
        // object must implement all six, and construction stops at the first one that is missing.
        this.__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        this.__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>)__value;
        this.__item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        this.__item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>)__value;
        this.__item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>)__value;
        this.__item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // The subscription comes last because it needs __item3 assigned; from here on the inner
        // cache holds a delegate referencing this wrapper.
        this.__item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit non-generic member, reachable only through an IConcurrentDataCache reference; it
    /// goes through __item0 so the inner object's own implementation of that interface runs. It
    /// logs the same method name as the generic overload below, so log entries do not show which
    /// one was called.
    /// </summary>
    IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // The argument text is built before the logger is called, so this formatting runs whether
        // or not Debug output is enabled.
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
            // The stopwatch stops before logging, so the time covers only the inner call.
            // ElapsedMilliseconds truncates to whole milliseconds, so a 0.8 ms call logs 0.
            stopwatch.Stop();
            // When the inner cache finds no entry, the null result is passed to the logger and
            // returned as is.
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Generic overload, callable directly on the class; it goes through __item1.
            var returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public bool ContainsDataEntry(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.ContainsDataEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Answered by the inner object through its IConcurrentDataCacheBase view.
            var returnValue = this.__item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void EnsureCacheEntryCreated(InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.EnsureCacheEntryCreated";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Void members log "returns" with the elapsed time only, since there is no result to
            // report.
            this.__item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> PushData(InstanceId id, Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.PushData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData dataCache = {dataCache} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The entry returned by the inner cache is handed back unwrapped, so later calls made
            // on that entry are not logged by this class.
            var returnValue = this.__item3.PushData(id, dataCache);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void UpdateData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> entry, Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.UpdateData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData dataCache = {dataCache} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Entry and data are both passed through untouched; their text appears in the log only
            // through their ToString.
            this.__item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void ClearData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> entry)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> entry = {entry} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item3.ClearData(entry);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Shares its log name with the entry overload above; the two are told apart in the log by the
    /// argument text, "entry = ..." versus "id = ...".
    /// </summary>
    public void ClearData(InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item3.ClearData(id);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>> handler, TCallContext callContext)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.ForeachDataBasedOn";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>> handler = {handler} ");
        // typeof(TCallContext) is evaluated per call, so the log shows the closed type argument,
        // for example System.Int32 when TCallContext is int.
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // If the inner cache invokes handler during this call, the handler's run time is
            // included in the logged elapsed time, and any exception the handler throws passes
            // through the catch below and is logged as thrown by ForeachDataBasedOn.
            this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.GetOrAddDataCacheEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Goes through __item4, the IConcurrentDataCacheWithCreation view of the inner object.
            var returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type DataId
    {
        get
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentViewClipReferenceStructureDataCache.get_DataId";
            // A getter has no parameters, so the StringBuilder stays empty and the Debug entry
            // shows no arguments.
            var arguments = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Every read of DataId writes two Debug entries, so frequent reads add to the log
                // volume.
                var returnValue = this.__item2.DataId;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
