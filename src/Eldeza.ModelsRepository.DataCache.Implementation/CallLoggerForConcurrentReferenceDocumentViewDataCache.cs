/*
 * Wraps one reference-document-view cache object and logs every call that passes through the
 * wrapper. The constructor casts that single object to six cache interfaces and keeps each view in
 * its own field. Each property getter, method and event accessor logs its name and arguments at
 * Debug level, times the inner call with a Stopwatch, and logs the result and elapsed
 * milliseconds; on an exception it logs a Warning and rethrows. Entry-requested events raised by
 * the wrapped cache go through a private relay handler to subscribers registered on the wrapper.
 * Warning 1591, for missing XML doc comments, is disabled for the whole file.
 */
#pragma warning disable 1591
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  /// <summary>
  /// DebuggerStepThrough makes the debugger step over these logging members, so stepping into a
  /// call lands in the wrapped cache rather than in the logging code.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [Eldeza.Interceptors.InterceptorProxyClass]
  internal sealed class CallLoggerForConcurrentReferenceDocumentViewDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
  {
    /// <summary>
    /// All six __item fields hold the same object passed to the constructor, each typed as one
    /// interface. The field a member uses decides which of the wrapped object's interface
    /// implementations runs, which matters where two interfaces declare members with the same name.
    /// </summary>
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> __item1;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> __item3;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> __item4;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Shared by every member: Debug is used on entry and on normal return, Warning when the inner
    /// call throws.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Backing store for handlers added through the wrapper. It is separate from the wrapped
    /// cache's own event and is raised only from the relay method below.
    /// </summary>
    private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit interface event whose add and remove change only the private backing event, so
    /// subscribing here never adds a handler to the wrapped cache. The single subscription made in
    /// the constructor is what carries the wrapped cache's events to these handlers.
    /// </summary>
    event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>.DataCacheEntryRequested
    {
      add
      {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.add_DataCacheEntryRequested";
        StringBuilder arguments = new StringBuilder();
        // Interpolating a delegate calls its ToString, so the log shows the delegate type name
        // rather than the target method; a null value prints as empty text.
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
          // Adding null leaves the list unchanged. Adding the same delegate twice stores it twice,
          // and it is then invoked twice per event.
          this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          // A bare throw keeps the original stack trace. The stopwatch is not stopped on this
          // path, and no elapsed time is logged for a failed call.
          throw;
        }
      }
      remove
      {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.remove_DataCacheEntryRequested";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
          // Removing takes out the last matching occurrence of the delegate. Removing one that was
          // never added leaves the list as it was and raises no error.
          this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }
    /// <summary>
    /// Relay target that the wrapped cache invokes. It passes eventArgs unchanged to the wrapper's
    /// subscribers, and the null-conditional Invoke makes it do nothing when no one has subscribed.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
      this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    public global::System.Type DataId
    {
      get
      {
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.get_DataId";
        StringBuilder arguments = new StringBuilder();
        // Property getters take no arguments, so the builder stays empty and the log line ends
        // right after "is called".
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
          // DataId is read through the base-interface view, not the generic one.
          var __returnValue = __item2.DataId;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
          return __returnValue;
        }
        catch (Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }
    
    /// <summary>
    /// Both null checks run before any cast, so a null argument fails with an argument error
    /// instead of a cast error. Each explicit cast throws InvalidCastException if __value lacks
    /// that interface, so the object must implement all six. For example, an object implementing
    /// only IConcurrentDataCache passes the first cast and fails at the second.
    /// </summary>
    internal CallLoggerForConcurrentReferenceDocumentViewDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value, "__value");
      Guard.ThrowIf.Argument.IsNull(logger, "logger");
      this._logger = logger;
      this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
      this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>)__value;
      this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
      this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>)__value;
      this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>)__value;
      this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
      // This subscription must come after __item3 is assigned. From this point, every event the
      // wrapped cache raises reaches handlers added through the wrapper's event accessor.
      this.__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit implementation of the non-generic interface, reached only by callers holding the
    /// wrapper as IConcurrentDataCache. It forwards through __item0 and returns the non-generic
    /// entry type.
    /// </summary>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      // Uses the same method name as the generic overload below, so log lines alone cannot show
      // which of the two ran.
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.GetCacheEntryOrNull";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        var __returnValue = __item0.GetCacheEntryOrNull(instanceId);
        __stopwatch.Stop();
        // ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.8 ms is
        // logged as 0.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Public generic lookup through __item1. Whatever the wrapped cache returns, including null,
    /// is logged and returned unchanged.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.GetCacheEntryOrNull";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        var __returnValue = __item1.GetCacheEntryOrNull(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.ContainsDataEntry";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Checked through the base-interface view, the same field DataId uses.
        var __returnValue = __item2.ContainsDataEntry(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Forwards through the internal-interface view. The method returns nothing, so only the
    /// elapsed time is logged on success.
    /// </summary>
    public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.EnsureCacheEntryCreated";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        __item3.EnsureCacheEntryCreated(id);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData dataCache)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.PushData";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      // dataCache is logged through its ToString; a null value appears blank after the equals
      // sign.
      arguments.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // The entry produced by the wrapped cache is returned as is; the wrapper neither stores
        // nor changes it.
        var __returnValue = __item3.PushData(id, dataCache);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Both the entry and the new data are passed to the wrapped cache's internal view in the order
    /// received.
    /// </summary>
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> entry, Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData dataCache)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.UpdateData";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> entry = {entry} ");
      arguments.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        __item3.UpdateData(entry, dataCache);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Overload that clears by entry. It logs under the same method name as the id-based overload,
    /// so the argument text is what tells them apart in the log.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> entry)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.ClearData";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> entry = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        __item3.ClearData(entry);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Overload that clears by id, also forwarded through __item3.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.ClearData";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        __item3.ClearData(id);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>> handler, TCallContext callContext)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.ForeachDataBasedOn";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData>> handler = {handler} ");
      // typeof(TCallContext) puts the concrete type argument into the log. For example, calling
      // with an int context of 5 writes "System.Int32 callContext = 5".
      arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // The handler is called by the wrapped cache, not by this method. If an exception from the
        // handler propagates out of the inner call, it is logged here as a Warning and rethrown.
        __item3.ForeachDataBasedOn(instanceId, handler, callContext);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IReferenceDocumentViewData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentReferenceDocumentViewDataCache.GetOrAddDataCacheEntry";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Uses the creation-interface view, the only member that goes through __item4.
        var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }
}
