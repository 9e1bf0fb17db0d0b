/*
 * Wraps one cache object that implements six cache interfaces and forwards every call to it
 * unchanged, while logging the call, its arguments, its result or exception, and the elapsed time.
 * The constructor casts the same object to each interface once and keeps the typed references, so
 * each member calls through the field for the interface it implements. Every forwarding body
 * follows one pattern: build the argument text, log it at Debug, start a stopwatch, call the inner
 * object, stop the stopwatch and log the return at Debug. If the inner call throws, the body logs
 * at Warning and rethrows. The DataCacheEntryRequested event is relayed: the wrapper subscribes to
 * the inner object's event in the constructor and re-raises it through its own private event,
 * which holds the handlers added through the wrapper.
 */
using System;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Leaders;


namespace Eldeza.ModelsRepository.DataCache.Implementation;

#region Interceptors

/// <summary>
/// When stepping through code, the debugger skips these forwarding bodies, so stepping into a call
/// lands in the wrapped implementation rather than in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSlopeLeaderGraphicDataCache : IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>>, IConcurrentDataCacheWithCreation<ILeaderGraphicData<ISlopeLeader>>, IConcurrentDataCache<ILeaderGraphicData<ISlopeLeader>>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
  /// <summary>
  /// The six __item fields all refer to the same object passed to the constructor, each typed as
  /// one interface. Each member calls through the field whose interface declares it: __item2 for
  /// ContainsDataEntry and DataId, __item3 for the internal operations, and __item4 for
  /// GetOrAddDataCacheEntry.
  /// </summary>
  private readonly IConcurrentDataCache __item0;
  private readonly IConcurrentDataCache<ILeaderGraphicData<ISlopeLeader>> __item1;
  private readonly IConcurrentDataCacheBase __item2;
  private readonly IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>> __item3;
  private readonly IConcurrentDataCacheWithCreation<ILeaderGraphicData<ISlopeLeader>> __item4;
  private readonly IConcurrentSimpleDataCache __item5;
  private readonly ILogger _logger;

  /// <summary>
  /// Holds only the handlers added through the wrapper. Adding a handler here does not subscribe it
  /// to the inner object; the handler runs only when the inner event fires and the relay method
  /// re-raises it.
  /// </summary>
  private event InitializeDataCacheEventHandler? DataCacheEntryRequested;
  /// <summary>
  /// Explicit interface implementation, so callers reach this event only through the internal
  /// interface. The add and remove accessors log the change and then change only the wrapper's
  /// private event.
  /// </summary>
  event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>>.DataCacheEntryRequested
  {
    add
    {
      var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.add_DataCacheEntryRequested";
      var argumentsForLogging = new StringBuilder();
      argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
      var stopwatch = Stopwatch.StartNew();
      try
      {
        // Combining with a null handler leaves the invocation list unchanged, and so does removing
        // a handler that was never added.
        DataCacheEntryRequested += value;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        // The exception is passed as a structured log property rather than as text, and the
        // elapsed time is not logged on this path.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        // A bare throw rethrows the same exception with its original stack trace, so callers see
        // the inner failure as if there were no wrapper.
        throw;
      }
    }
    remove
    {
      var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.remove_DataCacheEntryRequested";
      var argumentsForLogging = new StringBuilder();
      argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
      var stopwatch = Stopwatch.StartNew();
      try
      {
        DataCacheEntryRequested -= value;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }
  /// <summary>
  /// The inner cache invokes this method when it raises its event. The null-conditional call means
  /// an event raised while the wrapper has no subscribers is dropped.
  /// </summary>
  private void IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
  {
    DataCacheEntryRequested?.Invoke(eventArgs);
  }
  /// <summary>
  /// __value must implement all six interfaces; otherwise one of the casts below throws
  /// InvalidCastException. The null check has to come first, because casting null to an interface
  /// succeeds and would leave every field null.
  /// </summary>
  internal CallLoggerForConcurrentSlopeLeaderGraphicDataCache(object __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    __item0 = (IConcurrentDataCache)__value;
    __item1 = (IConcurrentDataCache<ILeaderGraphicData<ISlopeLeader>>)__value;
    __item2 = (IConcurrentDataCacheBase)__value;
    __item3 = (IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>>)__value;
    __item4 = (IConcurrentDataCacheWithCreation<ILeaderGraphicData<ISlopeLeader>>)__value;
    __item5 = (IConcurrentSimpleDataCache)__value;

    // From this point on, each time the inner object raises DataCacheEntryRequested, the relay
    // method above runs and passes the same event arguments on to the wrapper's subscribers.
    var __interceptor0 = (IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>>)__value;
    __interceptor0.DataCacheEntryRequested += IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
  }
  /// <summary>
  /// Non-generic explicit implementation that forwards through __item0. Its logged method name is
  /// the same as the public generic overload's, so log lines from the two overloads look alike.
  /// </summary>
  IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.GetCacheEntryOrNull";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    // The argument text is built before the logger call, so the ToString cost of each argument is
    // paid on every call, whatever the log level.
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var returnValue = __item0.GetCacheEntryOrNull(instanceId);
      stopwatch.Stop();
      // ElapsedMilliseconds is a truncated whole number, so a call that takes 0.4 ms logs 0.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
      return returnValue;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Generic overload that forwards through __item1. The result may be null, and the wrapper logs
  /// and returns it as it is.
  /// </summary>
  public IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>>? GetCacheEntryOrNull(InstanceId instanceId)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.GetCacheEntryOrNull";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var returnValue = __item1.GetCacheEntryOrNull(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
      return returnValue;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item2 and logs the boolean result.
  /// </summary>
  public bool ContainsDataEntry(InstanceId instanceId)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.ContainsDataEntry";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var returnValue = __item2.ContainsDataEntry(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
      return returnValue;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item3. It has no return value, so the success log holds only the elapsed
  /// time.
  /// </summary>
  public void EnsureCacheEntryCreated(InstanceId id)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.EnsureCacheEntryCreated";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.EnsureCacheEntryCreated(id);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item3 and returns the entry that the inner cache produces. The entry is
  /// also passed to the logger as the ReturnValue property.
  /// </summary>
  public IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> PushData(InstanceId id, ILeaderGraphicData<ISlopeLeader> dataCache)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.PushData";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    // Interpolation uses the data's ToString result, and a null value becomes empty text rather
    // than throwing.
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISlopeLeader> dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var returnValue = __item3.PushData(id, dataCache);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
      return returnValue;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards both arguments to __item3 unchanged. The wrapper checks neither argument, so any null
  /// handling is left to the inner cache.
  /// </summary>
  public void UpdateData(IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> entry, ILeaderGraphicData<ISlopeLeader> dataCache)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.UpdateData";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISlopeLeader>> entry = {entry} ");
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISlopeLeader> dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.UpdateData(entry, dataCache);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// This overload clears by entry object; the next one clears by id. Both log the same method
  /// name, so only the argument text shows which overload ran.
  /// </summary>
  public void ClearData(IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> entry)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.ClearData";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISlopeLeader>> entry = {entry} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(entry);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item3 and logs only the id and the elapsed time.
  /// </summary>
  public void ClearData(InstanceId id)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.ClearData";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(id);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// The measured time covers the whole inner call, including whatever the inner cache does with
  /// the handler while that call is running.
  /// </summary>
  public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>>> handler, TCallContext callContext)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.ForeachDataBasedOn";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    argumentsForLogging.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISlopeLeader>>> handler = {handler} ");
    // The generic type is written with typeof at run time, so for example TCallContext = int
    // prints as System.Int32.
    argumentsForLogging.Append($"{typeof(TCallContext)} callContext = {callContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      // The handler and context are passed through unchanged, so the handler receives the inner
      // cache's entries directly and not wrapped ones.
      __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item4, the only member that uses the creation interface, and logs the entry
  /// that it gets or adds.
  /// </summary>
  public IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> GetOrAddDataCacheEntry(InstanceId instanceId)
  {
    var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.GetOrAddDataCacheEntry";
    var argumentsForLogging = new StringBuilder();
    argumentsForLogging.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
      return returnValue;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Each read of this property is forwarded through __item2 and is logged and timed like a method
  /// call.
  /// </summary>
  public Type DataId
  {
    get
    {
      var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSlopeLeaderGraphicDataCache.get_DataId";
      var argumentsForLogging = new StringBuilder();
      // The getter has no arguments, so the Arguments placeholder receives an empty string built
      // from a fresh builder.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsForLogging.ToString());
      var stopwatch = Stopwatch.StartNew();
      try
      {
        var returnValue = __item2.DataId;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }
}

#endregion
