/*
 * Wraps one data-cache object in a logging proxy that forwards the members of six cache interfaces
 * to it. The constructor casts the same object to each interface once and keeps the results in
 * separate fields. Each forwarding member follows the same steps. It logs a debug line with its
 * argument text, times the forwarded call with a stopwatch, then logs the return value (if any)
 * and the elapsed milliseconds. If the call throws, it logs a warning and rethrows. The
 * DataCacheEntryRequested event is relayed: a private handler is subscribed to the wrapped
 * object's event and re-raises it to handlers added to the proxy.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables;

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this class's members. Stepping into a cache
/// call then lands in the wrapped implementation rather than in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductsWithTableTemplateDataCache
  : IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData>,
    IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData>,
    IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
  /// <summary>
  /// The null checks run before any cast, so a null value or logger is rejected before the casts
  /// below run. Only after the value passes does the constructor touch the wrapped object's event.
  /// </summary>
  internal CallLoggerForConcurrentProductsWithTableTemplateDataCache(
    object __value,
    global::Prisarix.Common.Logging.ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    // These are explicit casts, so a value that lacks any one of the six interfaces fails
    // construction with an InvalidCastException. Such a value is never accepted and left to fail
    // on a later call.
    __item0 = (IConcurrentDataCache)__value;
    __item1 =
      (IConcurrentDataCache<
         global::Eldeza.ModelsRepository.DataCache.Tables.
         ProductsWithTableTemplateData>)__value;
    __item2 = (IConcurrentDataCacheBase)__value;
    __item3 =
      (IConcurrentDataCacheInternal<
         global::Eldeza.ModelsRepository.DataCache.Tables.
         ProductsWithTableTemplateData>)__value;
    __item4 =
      (IConcurrentDataCacheWithCreation<
         global::Eldeza.ModelsRepository.DataCache.Tables.
         ProductsWithTableTemplateData>)__value;
    __item5 = (IConcurrentSimpleDataCache)__value;
    // The subscription is made last, after every cast has succeeded. Events the wrapped cache
    // raises for DataCacheEntryRequested then reach the relay handler below, which passes them to
    // the proxy's own subscribers.
    __item3.DataCacheEntryRequested +=
      new InitializeDataCacheEventHandler(
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
  }

  /// <summary>
  /// This field and the five that follow hold the same object under different interface types. Each
  /// member forwards through the field whose interface declares that member, for example __item2
  /// for ContainsDataEntry and DataId.
  /// </summary>
  readonly IConcurrentDataCache __item0;

  readonly
    IConcurrentDataCache<global::
      Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> __item1;

  readonly IConcurrentDataCacheBase __item2;

  readonly
    IConcurrentDataCacheInternal<global::
      Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> __item3;

  readonly
    IConcurrentDataCacheWithCreation<global::
      Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> __item4;

  readonly IConcurrentSimpleDataCache __item5;

  readonly global::Prisarix.Common.Logging.ILogger _logger;

  /// <summary>
  /// Backing event for the explicit DataCacheEntryRequested implementation. It is null until the
  /// first handler is added and again after the last one is removed, which is why the relay uses a
  /// null-conditional invoke.
  /// </summary>
  event InitializeDataCacheEventHandler?
    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

  /// <summary>
  /// Adding or removing a handler here changes only the proxy's private event, never the wrapped
  /// object's. The wrapped cache keeps exactly one subscription, the relay handler attached in the
  /// constructor.
  /// </summary>
  event InitializeDataCacheEventHandler
    IConcurrentDataCacheInternal<
      global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData>.
    DataCacheEntryRequested {
    add {
      const string MethodName =
        "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.add_DataCacheEntryRequested";
      var arguments = new StringBuilder();
      // The delegate is formatted through string interpolation. A null value therefore appears as
      // nothing after the equals sign, and a non-null one shows as whatever the delegate's
      // ToString returns.
      arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

      // The stopwatch starts after the argument text is built and logged. The measured time
      // therefore covers only the forwarded operation.
      var stopwatch = Stopwatch.StartNew();
      try {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
        // The stopwatch is stopped before the success log so that the logging cost stays out of
        // the reported time. On the failure path no elapsed time is logged at all.
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception e) {
        // The bare throw rethrows the caught exception object unchanged, with its original stack
        // trace. Callers see exactly what the wrapped operation threw, and the proxy adds only the
        // warning entry.
        _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
        throw;
      }
    }
    remove {
      const string MethodName =
        "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.remove_DataCacheEntryRequested";
      var arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

      var stopwatch = Stopwatch.StartNew();
      try {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception e) {
        _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
        throw;
      }
    }
  }

  /// <summary>
  /// Relay target for the wrapped cache's event. The delegate is read once by the null-conditional
  /// invoke, so if no handler is added to the proxy, the event arguments are silently dropped. This
  /// relay itself writes no log entry and is not timed.
  /// </summary>
  void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(
    InitializeDataCacheEventArgs eventArgs)
  {
    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(
      eventArgs);
  }

  /// <summary>
  /// Explicit implementation of the non-generic interface's GetCacheEntryOrNull, forwarded through
  /// __item0. It logs under the same method name string as the public generic overload, so log
  /// lines alone do not tell the two apart.
  /// </summary>
  IDataCacheEntry
    IConcurrentDataCache
    .GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.
      InstanceId instanceId)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.GetCacheEntryOrNull";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      var result = __item0.GetCacheEntryOrNull(instanceId);
      stopwatch.Stop();
      // The result is handed to the logger as a template argument whether or not it is null. How
      // it renders is left to the logger, and the same reference is returned to the caller.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// Public generic overload, forwarded through __item1. It returns the typed entry and logs
  /// exactly like the explicit overload above.
  /// </summary>
  public
    IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData>
    GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId
      instanceId)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.GetCacheEntryOrNull";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      var result = __item1.GetCacheEntryOrNull(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// Forwarded through __item2, the base-interface view. Only the boolean answer and the elapsed
  /// time are logged after the call.
  /// </summary>
  public bool ContainsDataEntry(
    global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.ContainsDataEntry";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      var result = __item2.ContainsDataEntry(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// This method and those down to ForeachDataBasedOn forward through __item3. Void methods log a
  /// success line without a ReturnValue placeholder, only the elapsed time.
  /// </summary>
  public void EnsureCacheEntryCreated(
    global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.EnsureCacheEntryCreated";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      __item3.EnsureCacheEntryCreated(id);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  public
    IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> PushData(
      global::Eldeza.ModelsRepository.DataProvider.InstanceId id,
      global::
      Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData dataCache)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.PushData";
    var arguments = new StringBuilder();
    // Each argument fragment ends with a space, so the parts run together on one line. For
    // example, an id that prints as A and data that prints as B give "...InstanceId id = A
    // ...ProductsWithTableTemplateData dataCache = B ".
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    arguments.Append($"Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      var result = __item3.PushData(id, dataCache);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// The entry and the new data are forwarded as they are. The entry text comes from its ToString
  /// via interpolation, and whether the entry belongs to this cache is left to the wrapped object.
  /// </summary>
  public void UpdateData(
    IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> entry,
    global::
    Eldeza.ModelsRepository.DataCache.Tables.
    ProductsWithTableTemplateData dataCache)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.UpdateData";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData> entry = {entry} ");
    arguments.Append($"Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData dataCache = {dataCache} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      __item3.UpdateData(entry, dataCache);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// The two ClearData overloads share one method name string. Only the logged argument text,
  /// "entry = ..." here versus "id = ..." below, shows which overload was called.
  /// </summary>
  public void ClearData(
    IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> entry)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.ClearData";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData> entry = {entry} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      __item3.ClearData(entry);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  public void ClearData(
    global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.ClearData";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      __item3.ClearData(id);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// The handler and call context are passed straight to the wrapped cache. Any handler invocations
  /// it performs happen inside the timed span, so the logged elapsed time includes the handler's
  /// own work. An exception that reaches this method is logged as a warning and rethrown.
  /// </summary>
  public void ForeachDataBasedOn<TCallContext>(
    global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId,
    global::System.Action<
      TCallContext,
      IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
        ProductsWithTableTemplateData>> handler,
    TCallContext callContext)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.ForeachDataBasedOn";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ProductsWithTableTemplateData>> handler = {handler} ");
    // typeof(TCallContext) is interpolated, so the text holds the runtime type name of the closed
    // generic argument. For example, TCallContext = int with callContext 5 gives "System.Int32
    // callContext = 5 ".
    arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// Forwarded through __item4, the creation interface. The returned entry is logged and returned
  /// exactly as the wrapped cache produced it.
  /// </summary>
  public
    IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Tables.
      ProductsWithTableTemplateData> GetOrAddDataCacheEntry(
      global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    const string MethodName =
      "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.GetOrAddDataCacheEntry";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopwatch = Stopwatch.StartNew();
    try {
      var result = __item4.GetOrAddDataCacheEntry(instanceId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception e) {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
      throw;
    }
  }

  /// <summary>
  /// Even a property read is logged and timed. Every read of DataId writes one debug line before
  /// the forwarded read and one after it, and is forwarded through __item2.
  /// </summary>
  public global::System.Type DataId {
    get {
      const string MethodName =
        "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentProductsWithTableTemplateDataCache.get_DataId";
      var arguments = new StringBuilder();
      // No arguments are appended, so the {Arguments} value is an empty string. The template is
      // kept identical to that of the methods.
      _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

      var stopwatch = Stopwatch.StartNew();
      try {
        var result = __item2.DataId;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e) {
        _logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
        throw;
      }
    }
  }
}
