/*
 * Wraps one products-with-room-option cache object and forwards the cache members it implements to
 * that object, writing log entries around each call. The constructor casts the single wrapped
 * object to each interface once and stores each view in its own field, so each forwarding member
 * calls the same object through the interface it belongs to. Every forwarding member follows one
 * pattern: build an argument string, log the call, time the inner call, then log the result and
 * elapsed milliseconds, or log a warning and rethrow. The wrapped cache's entry-requested event is
 * re-raised to subscribers of this wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
/// call goes on into the wrapped cache instead of stopping in the logging code.
/// </summary>
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductsWithRoomOptionDataCache : IConcurrentDataCacheInternal<IProductsWithRoomOptionData>, IConcurrentDataCacheWithCreation<IProductsWithRoomOptionData>, IConcurrentDataCache<IProductsWithRoomOptionData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
  /// <summary>
  /// The same object is passed once and seen through six interfaces, so the caller does not supply
  /// a separate reference for each.
  /// </summary>
  internal CallLoggerForConcurrentProductsWithRoomOptionDataCache(object __value, ILogger logger)
  {
    // Both null checks run before any cast, so a null argument fails with an argument error rather
    // than inside the casts below.
    Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
    Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
    this._logger = logger;
    // Each explicit cast throws InvalidCastException if the wrapped object lacks that interface,
    // so the object must implement all six and a mismatch fails here at construction, not on a
    // later call.
    this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
    this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>)__value;
    this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
    this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>)__value;
    this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>)__value;
    this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
    // This subscription routes entry requests raised by the wrapped cache into the private handler
    // near the end of the class, which re-raises them to subscribers of this wrapper; without it
    // those subscribers would never be notified. It goes through the wrapped object's own add
    // accessor, so this class writes no log line for it.
    this.__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
  }
  /// <summary>
  /// Reached only through a reference typed as the non-generic IConcurrentDataCache and returns the
  /// non-generic entry type; it calls through __item0, while the public overload below calls
  /// through __item1.
  /// </summary>
  global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // The logged name is that of the wrapped cache type, not this class, and both
    // GetCacheEntryOrNull overloads log the same name, so log lines alone do not tell them apart.
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.GetCacheEntryOrNull";
    // The argument string is built on every call, whether or not debug output is enabled, because
    // the interpolation runs before the logger is called.
    StringBuilder __builder__ = new StringBuilder();
    // Interpolation uses the argument's ToString, and a null argument becomes empty text; the
    // trailing space separates arguments when a member appends more than one.
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    // Started after the entry log so only the inner call is measured.
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry __result__ = this.__item0.GetCacheEntryOrNull(instanceId);
      __sw__.Stop();
      // ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.7 ms is logged
      // as 0. The result is handed to the logger as is, including when it is null.
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
      return __result__;
    }
    catch (System.Exception __exception__)
    {
      // On failure no elapsed time is logged; the exception goes to the logger as a warning, and
      // the bare throw rethrows the same exception with its original stack trace, so callers see
      // the wrapped cache's failure unchanged.
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.GetCacheEntryOrNull";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      // Calls through the generic interface view, returning the typed entry without any
      // conversion.
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __result__ = this.__item1.GetCacheEntryOrNull(instanceId);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
      return __result__;
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// Only the instance id is passed on, and the answer from __item2 is returned unchanged.
  /// </summary>
  public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.ContainsDataEntry";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      bool __result__ = this.__item2.ContainsDataEntry(instanceId);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
      return __result__;
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// The argument label in the log is "id" here, matching this member's parameter name rather than
  /// the "instanceId" used by the lookup members.
  /// </summary>
  public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.EnsureCacheEntryCreated";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      this.__item3.EnsureCacheEntryCreated(id);
      __sw__.Stop();
      // Void members log a returns line with only the elapsed time, since there is no value to
      // show.
      this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// Forwards through __item3, the internal interface view, and returns the entry it produces.
  /// </summary>
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData dataCache)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.PushData";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    // The data object's ToString output goes into the entry log in full, so its size depends on
    // how that type formats itself.
    __builder__.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData dataCache = {dataCache} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __result__ = this.__item3.PushData(id, dataCache);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
      return __result__;
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// Both the entry and the new data are passed through unchanged; the method adds no checks of its
  /// own.
  /// </summary>
  public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> entry, global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData dataCache)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.UpdateData";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> entry = {entry} ");
    __builder__.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData dataCache = {dataCache} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      this.__item3.UpdateData(entry, dataCache);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> entry)
  {
    // Both ClearData overloads log the same method name; only the logged argument label, entry
    // versus id, distinguishes them.
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.ClearData";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> entry = {entry} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      this.__item3.ClearData(entry);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// Same forwarding as the entry overload, but keyed by id.
  /// </summary>
  public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.ClearData";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      this.__item3.ClearData(id);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// The handler and call context are passed through unchanged, so the wrapped cache receives the
  /// caller's own delegate; the logged elapsed time covers the whole inner call, including any
  /// handler calls made before it returns.
  /// </summary>
  public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>> handler, TCallContext callContext)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.ForeachDataBasedOn";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    // A delegate's ToString gives its type name, so this logs the Action type name rather than the
    // target method.
    __builder__.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>> handler = {handler} ");
    // typeof(TCallContext) prints the full type name; with TCallContext as int and callContext 5,
    // this appends "System.Int32 callContext = 5 ".
    __builder__.Append($"{typeof(TCallContext)} callContext = {callContext} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// Goes through __item4, the creation interface view.
  /// </summary>
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.GetOrAddDataCacheEntry";
    StringBuilder __builder__ = new StringBuilder();
    __builder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
    Stopwatch __sw__ = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __result__ = this.__item4.GetOrAddDataCacheEntry(instanceId);
      __sw__.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
      return __result__;
    }
    catch (System.Exception __exception__)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
      throw;
    }
  }
  /// <summary>
  /// The getter is logged like a method under the name get_DataId.
  /// </summary>
  public System.Type DataId
  {
    get
    {
      string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.get_DataId";
      StringBuilder __builder__ = new StringBuilder();
      // No arguments are appended, so the logged Arguments value is an empty string.
      this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
      Stopwatch __sw__ = Stopwatch.StartNew();
      try
      {
        System.Type __result__ = this.__item2.DataId;
        __sw__.Stop();
        this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
        return __result__;
      }
      catch (System.Exception __exception__)
      {
        this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
        throw;
      }
    }
  }
  /// <summary>
  /// Backing delegate for this wrapper's own subscribers; it is kept apart from the wrapped cache's
  /// event, which the constructor subscribes to separately.
  /// </summary>
  private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
  /// <summary>
  /// Explicit accessors exist so subscribing and unsubscribing are logged; they change only the
  /// private delegate field and never touch the wrapped cache.
  /// </summary>
  event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData>.DataCacheEntryRequested
  {
    add
    {
      string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.add_DataCacheEntryRequested";
      StringBuilder __builder__ = new StringBuilder();
      __builder__.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
      Stopwatch __sw__ = Stopwatch.StartNew();
      try
      {
        // Adding a null handler leaves the invocation list as it was, and adding the same handler
        // twice makes it run twice per raise.
        this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
        __sw__.Stop();
        this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
      }
      catch (System.Exception __exception__)
      {
        this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
        throw;
      }
    }
    remove
    {
      string __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithRoomOptionDataCache.remove_DataCacheEntryRequested";
      StringBuilder __builder__ = new StringBuilder();
      __builder__.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, __builder__.ToString());
      Stopwatch __sw__ = Stopwatch.StartNew();
      try
      {
        // Removal takes out the last matching occurrence only; removing a handler that was never
        // added leaves the list unchanged.
        this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
        __sw__.Stop();
        this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
      }
      catch (System.Exception __exception__)
      {
        this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
        throw;
      }
    }
  }
  /// <summary>
  /// Runs when the wrapped cache raises its event and passes the same event args object straight on
  /// to this wrapper's subscribers.
  /// </summary>
  private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
  {
    // The null-conditional call makes this a no-op when nobody has subscribed on the wrapper.
    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
  }
  /// <summary>
  /// The six fields hold the one object passed to the constructor, each typed as a different
  /// interface, so calls through any of them reach the same shared cache.
  /// </summary>
  private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
  private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __item1;
  private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
  private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __item3;
  private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductsWithRoomOptionData> __item4;
  private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
  /// <summary>
  /// Receives every entry, result and warning line written by the members above.
  /// </summary>
  private readonly ILogger _logger;
}
