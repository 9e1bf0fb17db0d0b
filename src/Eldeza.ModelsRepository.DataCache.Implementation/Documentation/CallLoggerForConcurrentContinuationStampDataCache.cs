/*
 * Wraps one cache object in a logging proxy that exposes the same six cache interfaces and
 * forwards every call to that object unchanged. The constructor casts the single wrapped instance
 * to each interface and keeps one typed field per interface, so each member can forward through
 * the field whose interface declares it. Each forwarding member follows the same sequence: build a
 * text of its arguments, log a Debug "is called" entry, time the inner call with a Stopwatch, then
 * log a Debug "returns" entry with the elapsed milliseconds and any result. If the inner call
 * throws, the exception is logged as a Warning and rethrown. The DataCacheEntryRequested event is
 * relayed: handlers attached to the proxy are stored on a private event, which the constructor
 * wires to the inner cache's event.
 */
#nullable enable
using System;
using System.Diagnostics;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;
/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper members, so stepping in from a
/// caller lands in the wrapped cache's code instead of the logging boilerplate.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentContinuationStampDataCache : IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>, IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>, IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
  /// <summary>
  /// The six fields from here down all hold the same object passed to the constructor, each typed
  /// as one interface. __item0 serves the non-generic GetCacheEntryOrNull. __item1 serves the
  /// generic GetCacheEntryOrNull. __item2 serves ContainsDataEntry and DataId. __item3 serves the
  /// event and the push, update, clear and foreach calls. __item4 serves GetOrAddDataCacheEntry.
  /// __item5 is assigned but no shown member reads it.
  /// </summary>
  private readonly IConcurrentDataCache __item0;
  private readonly IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> __item1;
  private readonly IConcurrentDataCacheBase __item2;
  private readonly IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> __item3;
  private readonly IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> __item4;
  private readonly IConcurrentSimpleDataCache __item5;
  /// <summary>
  /// Receives every Debug and Warning entry written by the members below; it is guarded against
  /// null in the constructor, so members use it without checks.
  /// </summary>
  private readonly ILogger _logger;
  /// <summary>
  /// Explicit interface event, so it is reachable only through the IConcurrentDataCacheInternal
  /// view of this proxy. Add and remove go to the private event below, not directly to the inner
  /// cache, and are themselves logged and timed like the other members.
  /// </summary>
  event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>.DataCacheEntryRequested
  {
    add
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.add_DataCacheEntryRequested";
      System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
      // A null handler is interpolated as an empty string, so the logged text then ends in "value
      // = " with nothing after it.
      argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
      // The stopwatch is stopped only on the success path; when the wrapped operation throws, the
      // Warning entry carries no elapsed time.
      Stopwatch sw = Stopwatch.StartNew();
      try
      {
        // Only the proxy's own private event is changed. The link to the inner cache was made once
        // in the constructor and stays in place whatever handlers come and go here.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested+=value;
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        // The exception object is passed as a structured argument so the logger receives the whole
        // exception, not just its message.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        // A bare throw rethrows the same exception with its original stack trace, so callers see
        // exactly what the inner cache threw; logging never swallows a failure.
        throw;
      }
    }
    remove
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.remove_DataCacheEntryRequested";
      System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
      argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try
      {
        // Removing a handler that was never added leaves the event unchanged, as with any C#
        // field-like event, so this line itself does not throw for that case.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested-=value;
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }
  }

  /// <summary>
  /// Backing store for the explicit event above. It is null while no handler is attached, which is
  /// why it is declared nullable.
  /// </summary>
  private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
  /// <summary>
  /// Handler attached to the inner cache's DataCacheEntryRequested in the constructor. Each time
  /// the inner cache raises that event, this method re-raises it on the proxy with the same
  /// event-args object, so proxy subscribers see the inner cache's requests.
  /// </summary>
  private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
  {
    // The null-conditional invoke makes a raise with no proxy subscribers a no-op instead of a
    // NullReferenceException.
    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
  }

  /// <summary>
  /// Takes the wrapped cache as a plain object so one argument can fill all six interface fields.
  /// The object must implement every one of the six interfaces.
  /// </summary>
  internal CallLoggerForConcurrentContinuationStampDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    // Both null checks run before any cast or subscription, so a null argument fails here with an
    // argument error rather than later inside a cast or a logging call.
    Guard.ThrowIf.Argument.IsNull(__value,"__value");
    Guard.ThrowIf.Argument.IsNull(logger,"logger");
    _logger = logger;
    // Each of these casts throws InvalidCastException if the object lacks that interface. A
    // failure partway through leaves no usable instance, because the constructor does not
    // complete.
    __item0 = (IConcurrentDataCache)__value;
    __item1 = (IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>)__value;
    __item2 = (IConcurrentDataCacheBase)__value;
    __item3 = (IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>)__value;
    __item4 = (IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>)__value;
    __item5 = (IConcurrentSimpleDataCache)__value;
    // Subscribing comes last, after every field is set. As a result, an event raised by the inner
    // cache can only reach this proxy once construction has succeeded.
    __item3.DataCacheEntryRequested+=Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
  }

  /// <summary>
  /// Explicit implementation for callers holding the non-generic IConcurrentDataCache; it forwards
  /// through __item0 and returns the non-generic entry type.
  /// </summary>
  global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // This constant is the same text as in the generic overload below, so the log does not show
    // which of the two GetCacheEntryOrNull overloads ran.
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.GetCacheEntryOrNull";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry result = __item0.GetCacheEntryOrNull(instanceId);
      sw.Stop();
      // The result is handed to the logger as a template argument, so a null result is logged as
      // such rather than causing an error here.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
      return result;
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Public generic overload that forwards through __item1 and returns the entry typed for
  /// IStampData of IContinuationStamp. It is the one callers get when they use the class type
  /// directly.
  /// </summary>
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.GetCacheEntryOrNull";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> result = __item1.GetCacheEntryOrNull(instanceId);
      sw.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
      return result;
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item2 and logs the boolean answer together with the elapsed milliseconds.
  /// For example, a 2.9 ms inner call logs 2, because ElapsedMilliseconds truncates to whole
  /// milliseconds.
  /// </summary>
  public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.ContainsDataEntry";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      bool result = __item2.ContainsDataEntry(instanceId);
      sw.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
      return result;
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item3 and has no return value, so only the elapsed time is logged on
  /// success.
  /// </summary>
  public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.EnsureCacheEntryCreated";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      __item3.EnsureCacheEntryCreated(id);
      sw.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards the id and the data through __item3, then returns the entry the inner cache produces
  /// after logging it.
  /// </summary>
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp> dataCache)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.PushData";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    // The data object is rendered through its ToString, so the log shows whatever text that type
    // provides.
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp> dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> result = __item3.PushData(id, dataCache);
      sw.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
      return result;
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards both the entry and the replacement data through __item3 unchanged; this proxy does
  /// not check that the entry belongs to the wrapped cache.
  /// </summary>
  public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp> dataCache)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.UpdateData";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> entry = {entry} ");
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp> dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      __item3.UpdateData(entry, dataCache);
      sw.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Overload that clears by entry object, forwarding through __item3.
  /// </summary>
  public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> entry)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.ClearData";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> entry = {entry} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(entry);
      sw.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Overload that clears by instance id, forwarding through __item3.
  /// </summary>
  public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    // This constant is shared with the entry-based overload above, so log lines identify the
    // overload only by the argument text ("entry =" versus "id =").
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.ClearData";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      __item3.ClearData(id);
      sw.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards the instance id, handler and caller context through __item3; the generic context lets
  /// callers pass state to the handler without a capturing closure.
  /// </summary>
  public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>> handler, TCallContext callContext)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.ForeachDataBasedOn";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    argumentsTextBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>>> handler = {handler} ");
    // typeof(TCallContext) prints the runtime type name, so an int context of 5 is logged as
    // "System.Int32 callContext = 5".
    argumentsTextBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      // Any exception escaping the inner call is logged and rethrown. That includes one thrown by
      // the handler, if the inner cache runs the handler within this call.
      __item3.ForeachDataBasedOn(instanceId, handler, callContext);
      sw.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Forwards through __item4, the creation interface. This is the only member here that uses that
  /// view of the wrapped object.
  /// </summary>
  public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.GetOrAddDataCacheEntry";
    System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
    argumentsTextBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
    Stopwatch sw = Stopwatch.StartNew();
    try
    {
      Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData<global::Eldeza.ModelsRepository.BasicData.Documentation.IContinuationStamp>> result = __item4.GetOrAddDataCacheEntry(instanceId);
      sw.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
      return result;
    }
    catch(Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  /// <summary>
  /// Read-only property forwarding through __item2; each read is logged and timed like a method
  /// call.
  /// </summary>
  public System.Type DataId
  {
    get
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentContinuationStampDataCache.get_DataId";
      // The builder stays empty because a getter has no arguments, so the "is called" entry has an
      // empty Arguments value.
      System.Text.StringBuilder argumentsTextBuilder = new System.Text.StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsTextBuilder.ToString());
      Stopwatch sw = Stopwatch.StartNew();
      try
      {
        System.Type result = __item2.DataId;
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }
  }
}
