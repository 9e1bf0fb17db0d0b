/*
 * Wraps an object that implements six related cache interfaces and logs every call made through
 * them, so a cache can be traced without changing its own code. The constructor casts the wrapped
 * object once per interface and keeps each view. Every forwarding member follows one pattern:
 * format the arguments, log the call at Debug, time the forwarded call with a Stopwatch, then log
 * the return value and elapsed milliseconds. If the call throws, the member logs the exception at
 * Warning and rethrows it. The internal event is relayed: the proxy subscribes once to the wrapped
 * cache and re-raises to its own subscribers.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
/// cache call lands in the wrapped implementation instead of this proxy.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductNestedInstancesDataCache
  : IConcurrentDataCacheInternal<IProductWithNestedInstances>, IConcurrentDataCacheWithCreation<IProductWithNestedInstances>, IConcurrentDataCache<IProductWithNestedInstances>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
  /// <summary>
  /// These six fields are views of the same wrapped object, one per implemented interface, and the
  /// constructor fills them by casting. Each forwarding member calls through the view whose
  /// interface declares the member it forwards. That matters when the wrapped type implements a
  /// member explicitly, because the explicit member is reachable only through its interface.
  /// </summary>
  private readonly IConcurrentDataCache __item0;
  private readonly IConcurrentDataCache<IProductWithNestedInstances> __item1;
  private readonly IConcurrentDataCacheBase __item2;
  private readonly IConcurrentDataCacheInternal<IProductWithNestedInstances> __item3;
  private readonly IConcurrentDataCacheWithCreation<IProductWithNestedInstances> __item4;
  private readonly IConcurrentSimpleDataCache __item5;
  private readonly ILogger _logger;
  /// <summary>
  /// Both null checks run before any cast, so a null argument raises the guard's exception rather
  /// than a null reference failure. Each cast throws InvalidCastException if __value lacks that
  /// interface, so construction fails unless the object implements all six.
  /// </summary>
  internal CallLoggerForConcurrentProductNestedInstancesDataCache(object __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
    _logger = logger;
    __item0 = (IConcurrentDataCache)__value;
    __item1 = (IConcurrentDataCache<IProductWithNestedInstances>)__value;
    __item2 = (IConcurrentDataCacheBase)__value;
    __item3 = (IConcurrentDataCacheInternal<IProductWithNestedInstances>)__value;
    __item4 = (IConcurrentDataCacheWithCreation<IProductWithNestedInstances>)__value;
    __item5 = (IConcurrentSimpleDataCache)__value;
    // The proxy attaches its relay handler to the wrapped cache's event here, once per proxy
    // instance. Subscribers added to the proxy's event are kept in the private event below and
    // reached through this relay, not attached to the wrapped cache directly.
    __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
  }
  #region Event Reimplementation
  /// <summary>
  /// This is an explicit implementation, so it is reachable only through
  /// IConcurrentDataCacheInternal. Adding or removing a handler changes only the proxy's private
  /// event and leaves the wrapped cache's subscription list untouched.
  /// </summary>
  event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductWithNestedInstances>.DataCacheEntryRequested
  {
    add
    {
      // The logged method name refers to the wrapped cache type, not this proxy, so log lines read
      // as calls on the cache itself.
      const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.add_DataCacheEntryRequested";
      var __arguments = new StringBuilder();
      // A delegate is interpolated through ToString, which typically yields its delegate type name
      // rather than the target method. A null value prints as an empty string after the '='.
      __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
        // The stopwatch is stopped only on success, so a failed call logs the exception but no
        // elapsed time.
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        return;
      }
      catch (System.Exception __exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
        throw;
      }
    }
    remove
    {
      const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.remove_DataCacheEntryRequested";
      var __arguments = new StringBuilder();
      __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Removing a handler that was never added leaves the private event unchanged without
        // throwing, which is standard C# event behavior.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        return;
      }
      catch (System.Exception __exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
        throw;
      }
    }
  }
  /// <summary>
  /// Holds the handlers registered on the proxy, and is invoked only by the relay method below when
  /// the wrapped cache raises its event.
  /// </summary>
  private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
  private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
  {
    // The null-conditional call makes the relay do nothing when the proxy has no subscribers. The
    // same eventArgs instance is passed through unchanged, so any changes a handler makes reach
    // the wrapped cache's raiser.
    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
  }
  #endregion
  #region IConcurrentDataCacheBase Reimplementation
  public Type DataId
  {
    get
    {
      const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.get_DataId";
      // The builder stays empty because the getter has no arguments, so the "is called" line ends
      // with an empty Arguments value.
      var __arguments = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // This reads through the IConcurrentDataCacheBase view.
        var __result = __item2.DataId;
        __stopwatch.Stop();
        // ElapsedMilliseconds is a whole number that truncates: a 0.7 ms call logs 0 and a 1.9 ms
        // call logs 1.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
        return __result;
      }
      catch (System.Exception __exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
        throw;
      }
    }
  }
  #endregion
  #region IConcurrentSimpleDataCache Reimplementation
  #region IConcurrentDataCache Reimplementation
  /// <summary>
  /// This explicit, non-generic overload forwards through the IConcurrentDataCache view and returns
  /// the untyped entry. It logs the same method name as the public generic overload below, so log
  /// lines alone do not show which of the two was called.
  /// </summary>
  IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.GetCacheEntryOrNull";
    var __arguments = new StringBuilder();
    // Arguments are formatted before the logger is asked to write, so each argument's ToString
    // runs on every call whatever the log level.
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      var __result = __item0.GetCacheEntryOrNull(instanceId);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  #endregion
  /// <summary>
  /// The public generic overload forwards through the
  /// IConcurrentDataCache&lt;IProductWithNestedInstances&gt; view and returns the typed entry.
  /// </summary>
  public IDataCacheEntry<IProductWithNestedInstances> GetCacheEntryOrNull(InstanceId instanceId)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.GetCacheEntryOrNull";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      var __result = __item1.GetCacheEntryOrNull(instanceId);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// This call forwards through the IConcurrentDataCacheBase view.
  /// </summary>
  public bool ContainsDataEntry(InstanceId instanceId)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.ContainsDataEntry";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      var __result = __item2.ContainsDataEntry(instanceId);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  #endregion
  #region IConcurrentDataCacheInternal<IProductWithNestedInstances> Reimplementation
  /// <summary>
  /// Forwarding goes through the internal-interface view. There is no result to log, so success is
  /// recorded with elapsed time only.
  /// </summary>
  public void EnsureCacheEntryCreated(InstanceId id)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.EnsureCacheEntryCreated";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.EnsureCacheEntryCreated(id);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// Both the id and the pushed data are written into the argument text, so the data object's
  /// ToString appears in the Debug log.
  /// </summary>
  public IDataCacheEntry<IProductWithNestedInstances> PushData(InstanceId id, IProductWithNestedInstances dataCache)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.PushData";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
    __arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductWithNestedInstances {nameof(dataCache)} = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      var __result = __item3.PushData(id, dataCache);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// The entry and the new data are logged through their ToString before the update is forwarded,
  /// so the entry text shows its state before the update.
  /// </summary>
  public void UpdateData(IDataCacheEntry<IProductWithNestedInstances> entry, IProductWithNestedInstances dataCache)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.UpdateData";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductWithNestedInstances> {nameof(entry)} = {entry} ");
    __arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductWithNestedInstances {nameof(dataCache)} = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.UpdateData(entry, dataCache);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// This overload and ClearData(InstanceId) log the same method name. The parameter type written
  /// in the Arguments text is what tells them apart in the log.
  /// </summary>
  public void ClearData(IDataCacheEntry<IProductWithNestedInstances> entry)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.ClearData";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductWithNestedInstances> {nameof(entry)} = {entry} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(entry);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// This overload clears by id and forwards through the same internal-interface view as the entry
  /// overload.
  /// </summary>
  public void ClearData(InstanceId id)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.ClearData";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(id);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  #endregion
  #region IConcurrentDataCacheWithCreation<IProductWithNestedInstances> Reimplementation
  /// <summary>
  /// The method sits in the creation region but forwards through the internal-interface view. The
  /// handler and callContext are passed through unchanged, so they run inside the wrapped call and
  /// their time is included in the logged elapsed time.
  /// </summary>
  public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductWithNestedInstances>> handler, TCallContext callContext)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.ForeachDataBasedOn";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
    __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductWithNestedInstances>> {nameof(handler)} = {handler} ");
    // typeof gives the closed generic argument at run time, so a call with an int context logs
    // "System.Int32 callContext = 5".
    __arguments.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.ForeachDataBasedOn(instanceId, handler, callContext);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  /// <summary>
  /// This is the only member forwarded through the IConcurrentDataCacheWithCreation view. The
  /// returned entry, whether found or newly added, is logged through its ToString.
  /// </summary>
  public IDataCacheEntry<IProductWithNestedInstances> GetOrAddDataCacheEntry(InstanceId instanceId)
  {
    const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductNestedInstancesDataCache.GetOrAddDataCacheEntry";
    var __arguments = new StringBuilder();
    __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      var __result = __item4.GetOrAddDataCacheEntry(instanceId);
      __stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception __exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
      throw;
    }
  }
  #endregion
}
