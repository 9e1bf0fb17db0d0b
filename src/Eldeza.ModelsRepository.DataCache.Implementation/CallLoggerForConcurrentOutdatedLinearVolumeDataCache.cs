/*
 * Wraps one cache object and forwards each member of six cache interfaces to it. Every forwarded
 * call follows one pattern: log a Debug entry with the method name and argument text, time the
 * call with a Stopwatch, then log the result (if any) and elapsed milliseconds. If the call
 * throws, it logs a Warning with the exception and rethrows it. The constructor casts the single
 * wrapped object to each interface and keeps one typed reference per interface, so each call goes
 * through the interface that declares it. Event handlers attach to this proxy's own private event,
 * and a relay method subscribed to the wrapped cache's event passes each raised event on to them.
 */
using System.Diagnostics;

namespace Eldeza.ModelsRepository.DataCache.Implementation {
  using Eldeza.ModelsRepository.DataProvider;
  using Prisarix.Common.Logging;
  using System;
  using System.Text;

  /// <summary>
  /// The object passed to the constructor must implement all six interfaces, or construction fails.
  /// Public members implement interface members implicitly. The non-generic GetCacheEntryOrNull is
  /// implemented explicitly because the generic one takes the same parameter but returns a
  /// different type.
  /// </summary>
  [DebuggerStepThrough] [Eldeza.Interceptors.InterceptorProxyClassAttribute] internal sealed class CallLoggerForConcurrentOutdatedLinearVolumeDataCache: IConcurrentDataCacheInternal<OutdatedLinearVolumeData>, IConcurrentDataCacheWithCreation<OutdatedLinearVolumeData>, IConcurrentDataCache<OutdatedLinearVolumeData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache {
    /// <summary>
    /// The six __item fields all refer to the same object as the constructor's __value; each is
    /// typed to one interface so the matching member can be called without casting at call time.
    /// </summary>
    private readonly IConcurrentDataCache __item0;

    private readonly IConcurrentDataCache<OutdatedLinearVolumeData> __item1;

    private readonly IConcurrentDataCacheBase __item2;

    private readonly IConcurrentDataCacheInternal<OutdatedLinearVolumeData> __item3;

    private readonly IConcurrentDataCacheWithCreation<OutdatedLinearVolumeData> __item4;

    private readonly IConcurrentSimpleDataCache __item5;

    /// <summary>
    /// Receives a Debug entry before and after every forwarded call and a Warning on every
    /// exception; the constructor rejects null.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Backing store for handlers added through the explicit interface event below; only the relay
    /// method raises it.
    /// </summary>
    private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Handlers are not passed to the wrapped cache. They are kept on this proxy, which subscribed
    /// to the wrapped cache once in the constructor, so the wrapped cache sees one subscriber
    /// however many handlers are added here.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<OutdatedLinearVolumeData>.DataCacheEntryRequested {
      add {
        const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.add_DataCacheEntryRequested";
        StringBuilder sb = new StringBuilder();
        // The handler is formatted with its ToString, so the log shows the delegate type name, or
        // nothing after "value = " when the handler is null.
        sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.{nameof(InitializeDataCacheEventHandler)}? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try {
          // Combining with a null handler leaves the invocation list unchanged, so adding null is
          // logged but has no effect.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
          sw.Stop();
          // The stopwatch is stopped before logging, so the reported time covers only the
          // subscription, not the log write.
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        } catch(Exception ex) {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          // A bare rethrow keeps the original stack trace, so callers see the exception exactly as
          // if they had called the wrapped cache directly.
          throw;
        }
      }

      remove {
        const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.remove_DataCacheEntryRequested";
        StringBuilder sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.{nameof(InitializeDataCacheEventHandler)}? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try {
          // Removing a handler that was never added leaves the invocation list unchanged and
          // throws nothing.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        } catch(Exception ex) {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }

    /// <summary>
    /// Relay for the wrapped cache's event. It passes the same event-args object on to this proxy's
    /// handlers synchronously. With no handlers attached, the null-conditional call does nothing.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) {
      Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// The null checks run before any cast. A non-null object that lacks any of the six interfaces
    /// makes its cast throw InvalidCastException, so the constructor fails.
    /// </summary>
    internal CallLoggerForConcurrentOutdatedLinearVolumeDataCache(object __value, ILogger logger) {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = (IConcurrentDataCache)__value;
      __item1 = (IConcurrentDataCache<OutdatedLinearVolumeData>)__value;
      __item2 = (IConcurrentDataCacheBase)__value;
      __item3 = (IConcurrentDataCacheInternal<OutdatedLinearVolumeData>)__value;
      __item4 = (IConcurrentDataCacheWithCreation<OutdatedLinearVolumeData>)__value;
      __item5 = (IConcurrentSimpleDataCache)__value;
      // Subscribing after every field is assigned means the relay is attached only to a fully
      // built proxy; from here on, events from the wrapped cache reach handlers on this proxy.
      __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Goes through __item0, the non-generic interface. The logged method name is the same as the
    /// generic overload's, so their log lines can only be told apart by context.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.GetCacheEntryOrNull";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        var result = __item0.GetCacheEntryOrNull(instanceId);
        sw.Stop();
        // The result is passed as a structured log value rather than preformatted text. A null
        // result (no entry) is logged and returned unchanged.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Same logging as the non-generic overload, but forwards through __item1 and returns the typed
    /// entry.
    /// </summary>
    public IDataCacheEntry<OutdatedLinearVolumeData> GetCacheEntryOrNull(InstanceId instanceId) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.GetCacheEntryOrNull";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        var result = __item1.GetCacheEntryOrNull(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Forwarded through __item2, the base interface. The Boolean result appears in the Debug
    /// return entry.
    /// </summary>
    public Boolean ContainsDataEntry(InstanceId instanceId) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.ContainsDataEntry";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        var result = __item2.ContainsDataEntry(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Forwarded through __item3. There is no return value, so the closing Debug entry has only the
    /// elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.EnsureCacheEntryCreated";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        __item3.EnsureCacheEntryCreated(id);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Argument text for two parameters is joined in one builder. For example, an id whose ToString
    /// is "7" yields "…InstanceId id = 7 " followed by the data type name and the data's own
    /// ToString.
    /// </summary>
    public IDataCacheEntry<OutdatedLinearVolumeData> PushData(InstanceId id, OutdatedLinearVolumeData dataCache) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.PushData";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      // Each argument's ToString runs while the message is built, before the logger is called, so
      // it runs even when Debug output is switched off.
      sb.Append($"{typeof(OutdatedLinearVolumeData)} {nameof(dataCache)} = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        var result = __item3.PushData(id, dataCache);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// The entry and data are passed on unchanged; any check on whether the entry belongs to this
    /// cache is left to the wrapped cache.
    /// </summary>
    public void UpdateData(IDataCacheEntry<OutdatedLinearVolumeData> entry, OutdatedLinearVolumeData dataCache) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.UpdateData";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData> entry = {entry} ");
      sb.Append($"{typeof(OutdatedLinearVolumeData)} {nameof(dataCache)} = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        __item3.UpdateData(entry, dataCache);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public void ClearData(IDataCacheEntry<OutdatedLinearVolumeData> entry) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.ClearData";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData> entry = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        __item3.ClearData(entry);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Has the same logged method name as the entry-based overload; the two show different argument
    /// text, "entry =" here versus "id =".
    /// </summary>
    public void ClearData(InstanceId id) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.ClearData";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        __item3.ClearData(id);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Handler and call context are forwarded untouched. The measured time includes every handler
    /// call the wrapped cache makes during the iteration. An exception that escapes the wrapped
    /// call, including one from a handler if the cache lets it out, is logged as a Warning here
    /// before it is rethrown.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<OutdatedLinearVolumeData>> handler, TCallContext callContext) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.ForeachDataBasedOn";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>> handler = {handler} ");
      // typeof(TCallContext) resolves to the actual generic argument at run time, so the log shows
      // the concrete context type, not the placeholder name.
      sb.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        __item3.ForeachDataBasedOn(instanceId, handler, callContext);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Forwarded through __item4, the creation interface. Whether an entry was found or newly added
    /// cannot be told from the log; only the returned entry is recorded.
    /// </summary>
    public IDataCacheEntry<OutdatedLinearVolumeData> GetOrAddDataCacheEntry(InstanceId instanceId) {
      const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.GetOrAddDataCacheEntry";
      StringBuilder sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try {
        var result = __item4.GetOrAddDataCacheEntry(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      } catch(Exception ex) {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    /// <summary>
    /// Reading this property also logs two Debug entries and times the read. The arguments text is
    /// empty because the getter takes no parameters.
    /// </summary>
    public Type DataId {
      get {
        const String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentOutdatedLinearVolumeDataCache.get_DataId";
        StringBuilder sb = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch sw = Stopwatch.StartNew();
        try {
          var result = __item2.DataId;
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
          return result;
        } catch(Exception ex) {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }
  }
}
